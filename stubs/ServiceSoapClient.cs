// STAND-IN for the sign-in and membership web service (the SOAP client that frmLogin imports).
// The real server cannot be had here. This stand-in always answers that the account is NOT a
// member, so the login window's members-only check stays in force: no switch, setting, key or
// date makes it answer otherwise.
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;

namespace belmeTec.ServiceRefereixvonia
{
    public class ServiceSoapClient
    {
        public string pc_api_get_user_info_by_imei_password(string token, string imei, string password)
        {
            var answer = new JObject
            {
                ["status"] = "200",
                ["msg"] = "非会员账号",
                ["cIsVip"] = "False",
                ["cVipOvertime"] = string.Empty,
                ["cServertime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                ["cIsFaceFixMustVip"] = "True",
                ["cIsCellLostSearchMustVip"] = "True",
                ["cIsPcGpsConvertMustVip"] = "True",
                ["cAndroidIsShowChatGPT"] = "False",
                ["cAndroidChatGPTPassword"] = string.Empty,
                ["isOpenZeus"] = "False",
                ["cZeusUrl"] = string.Empty
            };
            return answer.ToString();
        }
    }
}
