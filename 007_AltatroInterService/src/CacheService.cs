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
                if (System.Web.HttpContext.Current.Cache["CountRegUser"] == null)
                    return -1;
                else
                    return (int)System.Web.HttpContext.Current.Cache["CountRegUser"]; 
            }
            set { System.Web.HttpContext.Current.Cache["CountRegUser"] = value; }
        }
    }
}
