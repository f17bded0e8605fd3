/*
 * Builds advertising event reports for login, purchase and VIP-button clicks, and sends each one
 * to one of several RequestApi endpoints. The endpoint is chosen by the channel string
 * Common.APP.AdDf. GetAdCode fills AdDf and AdvertiseCode from code.txt, so it has to run before
 * the report methods for them to use the right channel and code. Every payload carries an empty
 * click_id and the stored ExternalIp setting. The "bd1" to "bd4" channels share one payload that
 * includes the code, while "win360ad" gets its own payload with different eventType values and no
 * code. Any other AdDf value sends nothing.
 */
using zenmevik.Api;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Windows;

namespace zenmevik.Utils
{
    class Advertisement
    {
        #region 广告上报
        /// <summary>
        /// Reports only when isFirstLogin is exactly "True", so "true" or "1" skip the report. Any
        /// exception while building or sending is swallowed. Login.GetUserInfo then runs in every
        /// case, after the awaited request has finished.
        /// </summary>
        public static async void AdFirstLogin(string isFirstLogin)
        {
            try
            {
                if (isFirstLogin == "True")
                {
                    
                    // 广告上报
                    // 登录上报，只在第一次登录的时候上报
                    JObject newData = new JObject();
                    newData.Add("click_id", "");
                    newData.Add("eventType", "25");
                    newData.Add("code", Common.APP.AdvertiseCode);
                    newData.Add("ip", UserInfo.GetSettingString("ExternalIp"));
                    // At most one branch runs. An AdDf that matches none of these strings,
                    // including null, sends nothing but still reaches GetUserInfo.
                    if (Common.APP.AdDf == "bd1")
                    {
                        await RequestApi.Advertisement(newData);
                    }
                    else if (Common.APP.AdDf == "bd2")
                    {
                        await RequestApi.Advertisement2(newData);
                    }
                    else if (Common.APP.AdDf == "bd3")
                    {
                        await RequestApi.Advertisement3(newData);
                    }
                    else if (Common.APP.AdDf == "bd4")
                    {
                        await RequestApi.Advertisement4(newData);
                    }
                    else if (Common.APP.AdDf == "win360ad")
                    {
                        await RequestApi.Xzgjweb(new JObject
                        {
                            {"click_id","" },
                            {"eventType","1" },
                            {"ip",UserInfo.GetSettingString("ExternalIp")},
                        });
                    }
                }
            }
            catch (Exception)
            {
                
            }
            Login.GetUserInfo();
        }

        // 只要vip过期时间和上次不一样就上报
        public static async void AdVipPay(string OldVipTime)
        {
            // The caller passes the vipendtime value it read earlier. A report goes out only if
            // the stored value has changed since then and is not "0". For example, "0" before and
            // "0" after sends nothing. There is no try/catch here, so request errors are not
            // caught by this method.
            string NewVipTime = UserInfo.GetSettingString("vipendtime");

            // lastFee is read once and sent as a string in both payload shapes.
            string fee = UserInfo.GetSettingString("lastFee");
            if (OldVipTime != NewVipTime && NewVipTime != "0")
            {
                JObject data = new JObject();
                data.Add("click_id", "");
                data.Add("eventType", "10");
                data.Add("fee", fee);
                data.Add("ip", UserInfo.GetSettingString("ExternalIp"));
                data.Add("code", Common.APP.AdvertiseCode);
                if (Common.APP.AdDf == "bd1")
                {
                    await RequestApi.Advertisement(data);
                }
                else if (Common.APP.AdDf == "bd2")
                {
                    await RequestApi.Advertisement2(data);
                }
                else if (Common.APP.AdDf == "bd3")
                {
                    await RequestApi.Advertisement3(data);
                }
                else if (Common.APP.AdDf == "bd4")
                {
                    await RequestApi.Advertisement4(data);
                }
                else if (Common.APP.AdDf == "win360ad")
                {
                    JObject newData = new JObject();
                    newData.Add("click_id", "");
                    newData.Add("eventType", "2");
                    newData.Add("trans_id", "");
                    newData.Add("fee", fee);
                    newData.Add("ip", UserInfo.GetSettingString("ExternalIp"));
                    await RequestApi.Xzgjweb(newData);
                }
            }
        }

        /// <summary>
        /// Sends a report on every call, with no check for earlier clicks. Failures are swallowed.
        /// </summary>
        public static async void AdClickVip()
        {
            try
            {
                JObject newData = new JObject();
                newData.Add("click_id", "");
                newData.Add("eventType", "7");
                newData.Add("ip", UserInfo.GetSettingString("ExternalIp"));
                newData.Add("code", Common.APP.AdvertiseCode);
                if (Common.APP.AdDf == "bd1")
                {
                    await RequestApi.Advertisement(newData);
                }
                else if (Common.APP.AdDf == "bd2")
                {
                    await RequestApi.Advertisement2(newData);
                }
                else if (Common.APP.AdDf == "bd3")
                {
                    await RequestApi.Advertisement3(newData);
                }
                else if (Common.APP.AdDf == "bd4")
                {
                    await RequestApi.Advertisement4(newData);
                }
                else if (Common.APP.AdDf == "win360ad")
                {
                    JObject data = new JObject();
                    data.Add("click_id", "");
                    data.Add("eventType", "4");
                    data.Add("ip", UserInfo.GetSettingString("ExternalIp")); 
                    await RequestApi.Xzgjweb(data);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reads all of code.txt from the current working directory. Text containing "_" is split
        /// on every underscore. The first piece becomes AdDf and only the second becomes
        /// AdvertiseCode. For example, "bd2_abc" gives "bd2" and "abc", and "bd2_a_b" gives "bd2"
        /// and "a". Text without an underscore becomes the whole code and leaves AdDf unchanged.
        /// </summary>
        public static void GetAdCode()
        {
            try
            {
                StreamReader sr = new StreamReader(".\\code.txt");
                string text = sr.ReadToEnd();
                if (text.Contains("_"))
                {
                    var parts = text.Split("_");
                    Common.APP.AdDf = parts[0];
                    Common.APP.AdvertiseCode = parts[1];
                } else
                {
                    Common.APP.AdvertiseCode = text;
                }
                sr.Close();
            }
            catch (Exception)
            {
                // If the file is missing or cannot be read, AdDf falls back to the "Different"
                // setting and AdvertiseCode is left as it was.
                Common.APP.AdDf = UserInfo.GetSettingString("Different");
            }
        }
        #endregion
    }
}
