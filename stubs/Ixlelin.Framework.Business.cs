// Stand-in for the maker's framework: the base of the screen's model.
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public StreamContext Trans;
        public string ZZLiveBlock = "";
        public string ZZLOGON_ID = "";
    }
}
