using System.Web;
using Altatro.DALFactory;

using System.Web.Caching;

namespace Altatro.InterService
{
    class CacheService
    {
        public CacheService() { }

        /// <summary>
        /// 注册用户总数
        /// </summary>
        public static int CountRegUser
        {
            get 
            {
                // A missing entry returns -1, so callers can tell "not stored yet" from a real
                // count of zero; entries set this way may be evicted under memory pressure.
                // Read once, so an entry evicted between a check and a second read cannot be unboxed
                // as null.
                object count = System.Web.HttpContext.Current.Cache["CountRegUser"];
                if (count == null)
                    return -1;
                else
                    return (int)count; 
            }
            set { System.Web.HttpContext.Current.Cache["CountRegUser"] = value; }
        }
    }
}
