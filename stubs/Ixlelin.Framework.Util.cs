// Stand-in for the maker's framework: the helpers of Ixlelin.Framework.Util that the screen calls.
using Dot.StreamObject;
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
    public class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + ": " + cText);
        }

        public static void Error(string cFile, object objError)
        {
            Console.Error.WriteLine(cFile + ": " + objError);
        }
    }

    public class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        /// <summary>The current request's value (query string first, then form), or "".</summary>
        public static string XRequest(string cName)
        {
            return HttpContext.Current.Request[cName] ?? "";
        }

        private static string _DbName;

        /// <summary>The setting DbName, relative to the application's folder; read once.</summary>
        public static string DbName()
        {
            return _DbName ?? (_DbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DbName"]));
        }
    }

    public class XConvert
    {
        public string ZZLiveBlock = "";
        public StreamContext Trans;

        public string ToString(string cText)
        {
            return cText ?? "";
        }

        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Splits "name=value" pairs, each Base64-encoded where DecodeBase64 is set.</summary>
    public class Spliter
    {
        private string _Text;
        internal VContexts Values = new VContexts();
        public char Separator, Separatorb;
        public bool DecodeBase64;

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public void Split()
        {
            foreach (string cPart in _Text.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
                int i = cPair.IndexOf(Separatorb);
                if (i > 0) Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
            }
        }

        public string this[string cName] { get { return Values[cName]; } }
    }

    public class Util
    {
        public static bool IsNullOrEmpty(string cText)
        {
            return string.IsNullOrEmpty(cText);
        }
    }
}
