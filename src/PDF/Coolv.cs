/*
 * Manages licensing state kept in the current user's registry as a JSON record holding the machine
 * fingerprint, key, serial, expiry, trial count and use count. The record is Base64-encoded and
 * stored as UTF-16 bytes. Initialising the nested configuration class computes the fingerprint and
 * runs CheckReg, which reads or creates the record, bumps its use count, decides the startup
 * status, writes it back and posts it to the log endpoint on a separate thread. ValidateSn posts a
 * checksummed registration request, checks the checksum in the reply, then stores the activation
 * and expiry. Registry access goes through ReadReg and writeReg, and HTTP requests go through
 * NetUtil.PostHttp.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;

namespace PDF
{
    internal class Coolv
    {
        private class CoolConfig
        {
            internal static char[] charPool = Encoding.UTF8.GetString(Convert.FromBase64String("")).ToCharArray();
            internal const string os = "UVdFOEFTMkRaWDlDN1A1SUszTUpVRlI0VllMVE42QkdI";
            internal const string productName = "PDF Compressor";
            internal const string regPath = "Software\\LorsaTix\\PDF Compressor";
            internal const string regName = "FetchFood";
            internal const string dataFileName = "data.dll";
            internal const string pcd = "8";
            internal const string pvn = "1.0.0";
            internal const string offsetLength = "1";
            internal const string issueDateLength = "4";
            internal const string key = "<product-key>";
            internal const string cr = "<check-param>";
            internal const string leftSnLength = "7";
            /// <summary>
            /// Multiplier for the request checksum in GetChecksum(string), parsed with
            /// Convert.ToInt16.
            /// </summary>
            internal const string checksumParam = "13";
            internal const bool isTrailCount = true;
            /// <summary>
            /// Short status codes returned by CheckReg and compared by CoolBehavior; only snValid
            /// counts as registered.
            /// </summary>
            internal const string snInvalid = "sin";
            internal const string snExpired = "se";
            internal const string snOnTrail = "sot";
            internal const string snValid = "sv";
            internal const string debugServer = "http://127.0.0.1:8088/";
            internal const string releaseServer = "http://license.example:8088/";
            /// <summary>
            /// validateUrl and logUrl are const concatenations on this base, so the chosen server
            /// is fixed at compile time.
            /// </summary>
            internal const string server = releaseServer;
            internal const string validateUrl = server + "sn/vl";
            internal const string logUrl = server + "pc/log";
            internal const string headerKey = "x-client";
            internal const string headerValue = "<client-id>";
            /// <summary>
            /// Default trial allowance kept as text; GetTrailCount and CheckReg convert it with
            /// Convert.ToInt32, so it must stay a valid integer.
            /// </summary>
            internal static string trailCount { get; set; } = "10";
            /// <summary>
            /// Static initializers run in textual order, so machineCode is filled before regStatus
            /// calls CheckReg, which reads it.
            /// </summary>
            internal static string machineCode { get; set; } = GetMi();
            /// <summary>
            /// Runs CheckReg once per process, no later than the first access to a CoolConfig
            /// member, so that access triggers the registry rewrite and the statistics post.
            /// </summary>
            internal static string regStatus { get; set; } = CheckReg();
            internal static string ip { get; set; } = GetIp();
            internal static int ob = 0;
        }

        private class SnStructure
        {
            internal string baseSn { get; set; }
            internal string issueDateSn { get; set; }
            internal string expiredSn { get; set; }
            internal string expiredProductSn { get; set; }
            internal string offsetSn { get; set; }
            public SnStructure() { }
            public SnStructure(string baseSn, string issueDateSn, string expiredSn, string expiredProductSn, string offsetSn)
            {
                this.baseSn = baseSn;
                this.issueDateSn = issueDateSn;
                this.expiredSn = expiredSn;
                this.expiredProductSn = expiredProductSn;
                this.offsetSn = offsetSn;
            }
        }

        /// <summary>
        /// 激活时才会发送请求
        /// </summary>
        [Serializable]
        private class Rb<T>
        {
            /// <summary>
            /// oc is compared with OperationCode constants; body is read only when oc equals
            /// responeSuccess.
            /// </summary>
            public int oc { get; set; }
            public T body { get; set; }
            public string msg { get; set; }
        }

        /// <summary>
        /// Body of a successful validation reply: ld is added as days to the current UTC time to
        /// set the expiry, st and aid are stored in the record, and cp and cs let checkResponseData
        /// recompute and compare a checksum.
        /// </summary>
        [Serializable]
        private class Vr
        {
            public int ld { get; set; } //expiredDayLength
            public long cs { get; set; } //goChecksum need
            public int st { get; set; } //snType
            public int cp { get; set; } //goChecksum need
            public long aid { get; set; }
        }
        /// <summary>
        /// regInfo bean
        /// </summary>
        [Serializable]
        private class Ri
        {
            public string um { get; set; } //usermame
            public string sn { get; set; }
            public string mc { get; set; }
            public string pcd { get; set; } //productCode
            public string pnm { get; set; } //productName
            public string pvn { get; set; } //productVersion
            public string ip { get; set; } //ip
            public long cs { get; set; } //checksum
            /// <summary>
            /// Stamped with the current UTC file time at construction; a record read back from JSON
            /// keeps its stored value, because the deserializer assigns ts after construction.
            /// </summary>
            public long ts { get; set; } = DateTime.UtcNow.ToFileTimeUtc();
            //expiredTime
            public DateTime ed { get; set; }
            //trailCount
            public int tc { get; set; }
            public string key { get; set; }
            //useCount
            public int uc { get; set; }
            public long aid { get; set; }
            public int st { get; set; }

            public Ri() { }
            /// <summary>
            /// Used by ValidateSn for the registration request; ValidateSn fills aid, st, ed, key
            /// and uc only after a reply passes the checksum.
            /// </summary>
            public Ri(string username,
                string sn,
                string machineCode,
                string productCode,
                string productVersion,
                string ip,
                long checksum)
            {
                this.um = username;
                this.sn = sn;
                this.mc = machineCode;
                this.pcd = productCode;
                this.pvn = productVersion;
                this.ip = ip;
                this.cs = checksum;
            }
            public Ri(string username,
                string sn,
                string key,
                string machineCode,
                string productCode,
                string productVersion,
                DateTime expiredDay,
                long activeId,
                int useCount)
            {
                this.um = username;
                this.sn = sn;
                this.mc = machineCode;
                this.pcd = productCode;
                this.pvn = productVersion;
                this.ed = expiredDay;
                this.key = key;
                this.aid = activeId;
                this.uc = useCount;
            }
            public Ri(string machineCode,
                string key,
                int trailCount)
            {
                this.mc = machineCode;
                this.key = key;
                this.tc = trailCount;
            }
            /// <summary>
            /// Builds a fresh trial record in CheckReg and SetTrailCount; both pass 1 as the use
            /// count and null for user name and serial.
            /// </summary>
            public Ri(string productName,
                string productCode,
                string productVersion,
                string machineCode,
                string ip,
                int useCount,
                string username,
                string sn)
            {
                this.pnm = productName;
                this.mc = machineCode;
                this.pcd = productCode;
                this.pvn = productVersion;
                this.uc = useCount;
                this.ip = ip;
                this.um = username;
                this.sn = sn;
            }
        }
        /// <summary>
        /// Duration codes run 1 to 24 in order, and FOREVER jumps to 32.
        /// </summary>
        private enum ExpireType
        {
            ONE_DAY = 1, //一天
            TWO_DAY = 2, //两天    
            THREE_DAY = 3, //三天
            FOUR_DAY = 4, //四天
            FIVE_DAY = 5, //五天
            SIX_DAY = 6, //六天
            SEVEN_DAY = 7, //七天
            FIFTEEN_DAY = 8, //十五天
            THIRTY_DAY = 9, //三十天
            SIXTY_DAY = 10,   //六十天
            NINETY_DAY = 11,  //九十天
            ONE_HUNDRED_TWENTY_DAY = 12, //一百二十天
            ONE_HUNDRED_EIGHTY_DAY = 13, //一百八十天
            TWO_HUNDRED_FORTY_DAY = 14,  //二百四十天
            ONE_YEAR = 15,    //一年
            TWO_YEAR = 16,    //两年
            THREE_YEAR = 17,   //三年
            FOUR_YEAR = 18,   //四年
            FIVE_YEAR = 19,   //五年
            SIX_YEAR = 20,    //六年
            SEVEN_YEAR = 21,   //七年
            EIGHT_YEAR = 22,   //八年
            NINE_YEAR = 23,   //九年
            TEN_YEAR = 24,    //十年
            FOREVER = 32
        }

        internal static string getRegStatus()
        {
            return CoolConfig.regStatus;
        }

        internal static string GetCr()
        {
            return CoolConfig.cr;
        }

        internal static string GetOnTrail()
        {
            return CoolConfig.snOnTrail;
        }

        internal static int GetTrailCount()
        {
            // Returns the tc stored in the record, even when it is 0; the default is used only
            // when ReadReg yields null or empty text.
            string regInfo = ReadReg();
            if (!string.IsNullOrWhiteSpace(regInfo))
            {
                Ri ji = JsonConvert.DeserializeObject<Ri>(regInfo);
                return ji.tc;
            }
            return Convert.ToInt32(CoolConfig.trailCount);
        }

        internal static string GetExpired()
        {
            return CoolConfig.snExpired;
        }
        internal static string GetInvalid()
        {
            return CoolConfig.snInvalid;
        }
        internal static string GetValid()
        {
            return CoolConfig.snValid;
        }
        internal static string SetTrailCount()
        {
            // Loads the record, or builds a new trial record if none exists, then overwrites tc
            // with CoolBehavior's in-memory count and writes it back. The return value is always
            // the default count text, not the value written.
            string regInfo = ReadReg();
            Ri ji;
            if (string.IsNullOrWhiteSpace(regInfo))
            {
                ji = new Ri(CoolConfig.productName,
                CoolConfig.pcd,
                CoolConfig.pvn,
                GetMi(),
                CoolConfig.ip,
                1,
                null,
                null)
                { key = CoolConfig.key }; //ensure trail info first create
            }
            else
            {
                ji = JsonConvert.DeserializeObject<Ri>(regInfo);
            }
            ji.tc = CoolBehavior.GetTcValue();
            regInfo = JsonConvert.SerializeObject(ji);
            writeReg(regInfo);
            return CoolConfig.trailCount;
        }
        //request sever
        /// <summary>
        /// 1. Determine whether the check parameter matches
        /// 2. request the server to confirm that started should be authorized or exited as rules
        /// </summary>
        /// <param name="code"></param>
        /// <param name="username"></param>
        /// <param name="checkParam"></param>
        /// <returns></returns>
        internal static string CheckSn(string code, string username, string checkParam)
        {
            // A mismatched check parameter returns the illegal-serial message without sending any
            // request.
            if (!CoolConfig.cr.Equals(checkParam))
            {
                return Tips.snIllegal;
            }
            return ValidateSn(code, username);
        }
        /// <summary>
        /// verification sn is validate
        /// </summary>
        /// <param name="sn"></param>
        /// <returns></returns>
        private static string ValidateSn(string sn, string username)
        {
            string machineCode = GetMi();
            string ip = CoolConfig.ip;
            //interact with the server
            long cs = GetChecksum(username + sn + machineCode + CoolConfig.pcd + CoolConfig.pvn + ip);
            Ri ji = new Ri(username, sn, machineCode, CoolConfig.pcd, CoolConfig.pvn, ip, cs);
            string data = JsonConvert.SerializeObject(ji);
            Rb<Vr> vrs = null;
            vrs = requestServer(data);
            // Null means PostHttp failed and already logged the cause; a JSON parse error in
            // requestServer is not caught here and reaches the caller.
            if (vrs == null)
                return Tips.programError;
            if (vrs.oc == OperationCode.responeSuccess)
            {
                Vr vr = vrs.body;
                //check 
                if (checkResponseData(sn + username + CoolConfig.pcd + vr.ld + vr.st, vr.cp, vr.cs))
                {
                    //write regInfo
                    string regInfo = ReadReg();
                    // Only uc is carried over from the stored record; the other fields come from
                    // the request object and the reply.
                    if (!string.IsNullOrWhiteSpace(regInfo))
                    {
                        Ri ji2 = JsonConvert.DeserializeObject<Ri>(regInfo);
                        ji.uc = ji2.uc;
                    }
                    ji.aid = vr.aid;
                    ji.st = vr.st;
                    // Expiry is ld days after the current UTC time; for example, ld 30 at noon UTC
                    // gives noon UTC thirty days later, which hasExpired compares against
                    // DateTime.UtcNow.
                    ji.ed = DateTime.UtcNow.AddDays(vr.ld);
                    ji.key = CoolConfig.key;
                    writeReg(JsonConvert.SerializeObject(ji));
                    return CoolConfig.snValid;
                }
                else
                {
                    return Tips.snIllegal;
                }
            }
            else
            {
                // Maps server failure codes to user messages; any code not listed here, including
                // responeFail, falls through to the generic server error.
                if (vrs.oc == OperationCode.snExpired)
                {
                    return Tips.snExpired;
                }
                else if (vrs.oc == OperationCode.dataError
                   || vrs.oc == OperationCode.snError
                   || vrs.oc == OperationCode.snIlegal
                   || vrs.oc == OperationCode.snInvalid
                   || vrs.oc == OperationCode.snTypeError
                   || vrs.oc == OperationCode.snValidationError)
                {
                    return Tips.snIllegal;
                }
                else if (vrs.oc == OperationCode.snValidatedByOtherMachine)
                {
                    return Tips.snValidatedByOtherMachine;
                }
                else if (vrs.oc == OperationCode.snOverLimit)
                {
                    return Tips.snOverLimit;
                }
                else
                    return Tips.serverError;
            }
        }
        /// <summary>
        /// request sever
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static Rb<Vr> requestServer(string data)
        {
            // Timeout is in milliseconds (ten seconds); the single custom header goes with every
            // validation request.
            int timeout = 10000;
            IDictionary<string, string> headers = new Dictionary<string, string>(1);
            headers.Add(CoolConfig.headerKey, CoolConfig.headerValue);
            string response = NetUtil.PostHttp(CoolConfig.validateUrl, data, timeout, headers);
            if (response != null)
            {
                return JsonConvert.DeserializeObject<Rb<Vr>>(response);
            }
            return null;
        }
        /// <summary>
        /// check data in response
        /// </summary>
        /// <param name="data"></param>
        /// <param name="checkParam"></param>
        /// <param name="checksum"></param>
        /// <returns></returns>
        private static bool checkResponseData(string data, int checkParam, long checksum)
        {
            return GetChecksum(data, checkParam) == checksum;
        }
        /// <summary>
        /// app startupGetFreeTrailCount
        /// </summary>
        private static string CheckReg()
        {
            // Decides the startup status and rewrites the record. With no record, it creates a
            // trial record with the default count and reports on-trial. With a record, it
            // increments uc and then checks three cases in turn: a record lacking serial or user
            // name returns snInvalid; a record whose machine code, key and product code all match
            // returns valid or expired by date; anything else returns invalid.
            string os, sn, machineCode = CoolConfig.machineCode;
            string dataFromReg = ReadReg();
            Ri ji;
            if (string.IsNullOrWhiteSpace(dataFromReg))
            {
                ji = new Ri(CoolConfig.productName,
                      CoolConfig.pcd,
                      CoolConfig.pvn,
                      machineCode,
                      CoolConfig.ip,
                      1,
                      null,
                      null)
                { key = CoolConfig.key, tc = Convert.ToInt32(CoolConfig.trailCount) };
                os = CoolConfig.snOnTrail;
            }
            else
            {
                ji = JsonConvert.DeserializeObject<Ri>(dataFromReg);
                ji.uc++;
                if (string.IsNullOrWhiteSpace(ji.sn) || string.IsNullOrWhiteSpace(ji.um))
                {
                    os = ji.tc > 0 ? CoolConfig.snOnTrail : CoolConfig.snExpired;
                    os = CoolConfig.snInvalid;
                }
                else if (machineCode.Equals(ji.mc)
                    && CoolConfig.key.Equals(ji.key)
                    && CoolConfig.pcd.Equals(ji.pcd))
                {
                    if (hasExpired(ji.ed))
                    {
                        os = CoolConfig.snExpired;
                        // Setting ed to MinValue keeps the record expired on later starts, since
                        // hasExpired is true for MinValue.
                        ji.ed = DateTime.MinValue;
                        //sn has expired
                    }
                    else
                    {
                        os = CoolConfig.snValid;
                    }
                }
                else
                {
                    os = CoolConfig.snInvalid;
                }
            }
            // The record is written back on every start, so the uc increment and any ed reset are
            // saved before the statistics post begins.
            dataFromReg = JsonConvert.SerializeObject(ji);
            writeReg(dataFromReg);
            //statistics useCount 
            //send regInfo to server every time
            handleStatistics(dataFromReg);
            return os;
        }

        private static long Hsl(string str)
        {
            // Polynomial hash with multiplier 31 over the UTF-8 bytes; an empty string gives 0.
            long hashCode = 0;
            byte[] b = Encoding.UTF8.GetBytes(str);
            if (hashCode == 0 && b.Length != 0)
            {
                for (int i = 0; i < b.Length; i++)
                {
                    hashCode = 31 * hashCode + b[i];
                }
            }
            return hashCode;
        }

        private static string Cbf(string code)
        {
            // Reverses Cfb by decoding Base64 text into UTF-16 text; ReadDataFile uses it.
            return Encoding.Unicode.GetString(Convert.FromBase64String(code));
        }

        //codeBeforeSafe to codeInSafe
        private static string Cfb(string code)
        {
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(code));
        }

        private static void writeReg(string date)
        {
            using (RegistryKey regKey = Registry.CurrentUser)
            {
                RegHelpers.SetRegistryData(regKey, CoolConfig.regPath, CoolConfig.regName, Crb(date));
            }
        }

        private static void handleStatistics(string regInfo)
        {
            // A new Thread is a foreground thread by default, so the process can stay alive until
            // the post returns or its 40-second timeout passes.
            Thread et = new Thread(sendStatistics);
            et.Start(regInfo);
        }
        /// <summary>
        /// send regInfo to server every time when application startup
        /// </summary>
        /// <param name="regInfo"></param>
        private static void sendStatistics(Object regInfo)
        {
            try
            {
                IDictionary<string, string> headers = new Dictionary<string, string>(1);
                headers.Add(CoolConfig.headerKey, CoolConfig.headerValue);
                // Timeout in milliseconds; PostHttp logs its own failures, so this catch handles
                // anything thrown outside it.
                int timeout = 40000;
                NetUtil.PostHttp(CoolConfig.logUrl, (string)regInfo, timeout, headers);
            }
            catch (Exception e)
            {
                LogUtil.LogError(e.Message);
            }
        }
        private static string GetMi()
        {
            //get cpu 
            ManagementObjectSearcher cpu = new ManagementObjectSearcher("select * from Win32_Processor");
            // The fingerprint is the ProcessorId of every processor, then the BIOS serial, then
            // the baseboard serial, joined in that order with no separator. A null property adds
            // nothing, and CheckReg compares the whole string with the stored mc.
            string cpuInfo = "";
            foreach (ManagementObject mo in cpu.Get())
            {
                cpuInfo += mo.GetPropertyValue("ProcessorId");
            }
            //get bios
            cpu.Query = new ObjectQuery("select * from Win32_BIOS");
            foreach (ManagementObject mo in cpu.Get())
            {
                cpuInfo += mo.GetPropertyValue("SerialNumber");
            }
            //get mainboard
            cpu.Query = new ObjectQuery("select * from Win32_BaseBoard");
            foreach (ManagementObject mo in cpu.Get())
            {
                cpuInfo += mo.GetPropertyValue("SerialNumber");
            }
            return cpuInfo;
        }

        private static object Crb(string data)
        {
            // Storage format: UTF-8 JSON becomes Base64 text, and that text is stored as UTF-16
            // bytes in a binary value; Cbr undoes the steps in reverse and expects a byte array.
            return Encoding.Unicode.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(data)));
        }

        private static string Cbr(Object reg)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.Unicode.GetString((byte[])reg)));
        }

        private static int GetStringSum(string str)
        {
            int sum = 0;
            char[] s = str.ToCharArray();

            // sum is still 0 while Sum evaluates the lambda, so the result is the plain total of
            // the UTF-16 code units; AB gives 65+66=131.
            sum = s.Sum(ch => sum + ch);
            return sum;
        }

        private static long GetChecksum(string str)
        {
            long hashCode = 0;
            byte[] b = Encoding.UTF8.GetBytes(str);
            if (hashCode == 0 && b.Length != 0)
            {
                for (int i = 0; i < b.Length; i++)
                {
                    // The multiplier is parsed from checksumParam (13) on each byte; an empty
                    // string returns 0 because the loop never runs.
                    hashCode = Convert.ToInt16(CoolConfig.checksumParam) * hashCode + b[i];
                }
            }
            return hashCode;
        }

        private static long GetChecksum(string str, int checkParam)
        {
            long hashCode = 0;
            byte[] b = Encoding.UTF8.GetBytes(str);
            if (hashCode == 0 && b.Length != 0)
            {
                for (int i = 0; i < b.Length; i++)
                {
                    // Same scheme with the server-supplied multiplier; checkResponseData compares
                    // the result with the reply's cs.
                    hashCode = checkParam * hashCode + b[i];
                }
            }
            return hashCode;
        }

        internal static string GetIp()
        {
            IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            // Returns the second address the DNS lookup lists for this host, or empty text when
            // there are fewer than two; the order is whatever the resolver returns.
            if (addressList.Length < 2)
                return "";
            return addressList[1].ToString();
        }

        private static DateTime GetDateTimeFromDays(long expiredDays)
        {
            // Counts days from DateTime.MinValue, so 1 gives 2 January of year 1.
            DateTime d1 = new DateTime();
            return d1.AddDays(expiredDays);
        }
        internal static bool hasExpired(DateTime expiredDate)
        {
            // True once UTC now reaches or passes the date; the DateTime default, MinValue, always
            // counts as expired.
            return DateTime.Compare(DateTime.UtcNow, expiredDate) >= 0;
        }
        internal static bool DeleteFile(string filePath)
        {
            if (System.IO.File.Exists(filePath))
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                // Clears a read-only attribute first, since File.Delete throws on read-only files;
                // returns true whether or not the file existed.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                {
                    fi.Attributes = System.IO.FileAttributes.Normal;
                }
                System.IO.File.Delete(filePath);
            }
            return true;
        }
        internal static bool DeleteFiles(string dir)
        {
            return true;
        }

        private static void CreateDataFile(string value)
        {
            // The path is under the current working directory, not the startup folder; the value
            // is written as given, so ReadDataFile can decode it only if Cfb produced it.
            string dataFilePath = System.IO.Directory.GetCurrentDirectory() + "\\" + CoolConfig.dataFileName;
            try
            {
                System.IO.File.WriteAllText(dataFilePath, value);
            }
            catch (Exception e)
            {
                LogUtil.LogError(e.Message);
            }
        }
        private static string ReadDataFile()
        {
            // Returns null when the file is missing or when reading or decoding throws; the
            // exception message is logged.
            string dataFilePath = System.IO.Directory.GetCurrentDirectory() + "\\" + CoolConfig.dataFileName;
            try
            {
                if (System.IO.File.Exists(dataFilePath))
                {
                    return Cbf(System.IO.File.ReadAllText(dataFilePath));
                }

            }
            catch (Exception e)
            {
                LogUtil.LogError(e.Message);
            }

            return null;
        }
        private static string ReadReg()
        {
            // Returns null when the key or value is absent, empty text when reading or decoding
            // throws (after logging), and the decoded JSON otherwise; callers treat null and empty
            // alike as no record.
            string value = "";
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.CurrentUser;
                Object reg = RegHelpers.GetRegistryData(regKey, CoolConfig.regPath, CoolConfig.regName);
                if (reg != null)
                    value = Cbr(reg);
                else
                    return null;
            }
            catch (Exception e)
            {
                LogUtil.LogError(e.Message);
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
            return value;
        }
    }
}
