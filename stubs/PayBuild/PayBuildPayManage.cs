// Stand-in for the PayBuild payment SDK: PayBuildPayManage.
using UnityEngine;

namespace PayBuild
{
    public class PayBuildPayManage
    {
        public delegate void PayCallBack(string result);

        private static PayBuildPayManage instance;

        // Only tests set this; it answers one Pay call and then goes back to "Fail".
        public static string NextResult = "Fail";

        public static PayBuildPayManage Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PayBuildPayManage();
                }
                return instance;
            }
        }

        public void Pay(int payId, PayCallBack callBack)
        {
            string result = NextResult;
            NextResult = "Fail";
            Debug.Log("Pay " + payId + ": " + result);
            if (callBack != null)
            {
                callBack(result);
            }
        }
    }
}
