/*
 * Static helpers for the SDK: Unix timestamp conversions, nonce generation, MD5 and HMAC-SHA256
 * hashing, AES-CBC string encryption, request signing, and reflection helpers that turn objects
 * into dictionaries, query strings or Description text. GenSignData ties the crypto pieces
 * together. It takes the current timestamp and a nonce and hashes the JSON body with SHA-256. It
 * then derives a signing key from option.SK through three chained HMACs and signs a newline-joined
 * string with that key, producing the authorization value. AesEncrypt and AesDecrypt share one
 * format, in which the first 16 decoded bytes are the IV. The enum and Type Description overloads
 * resolve a member and defer to the MemberInfo overload.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using PELVAVIO.TPLINK.SDK.Models;

namespace PELVAVIO.TPLINK.SDK
{
    public static class Common
    {
        /// <summary>
        /// 获取当前时间戳（单位：秒）
        /// </summary>
        /// <returns></returns>
        public static long GetUnixTimestamp()
        {
            // Whole seconds since the epoch in UTC; GenSignData uses this value as the signed
            // Timestamp.
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
        /// <summary>
        /// 时间 转换 时间戳
        /// </summary>
        /// <param name="date"></param>
        /// <param name="isMilliseconds"></param>
        /// <returns></returns>
        public static long ConvertToUnixTimestamp(this DateTime date, bool isMilliseconds = false)
        {
            // The offset comes from date.Kind: a Utc value gets a zero offset, while a Local or
            // Unspecified value is read as local time.
            var dateDto = new DateTimeOffset(date);
            return isMilliseconds ? dateDto.ToUnixTimeMilliseconds() : dateDto.ToUnixTimeSeconds();
        }
        /// <summary>
        /// 时间戳 转换 etc时间
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static DateTime ConvertToUtcDateTime(this long timestamp)
        {
            // The unit is chosen by digit count, so 1700000000000 (13 digits) is read as
            // milliseconds and 1700000000 (10 digits) as seconds. A minus sign counts toward the
            // length.
            return string.Format("{0}", timestamp).Length == 13 ? DateTimeOffset.FromUnixTimeMilliseconds(timestamp).UtcDateTime : DateTimeOffset.FromUnixTimeSeconds(timestamp).UtcDateTime;
        }
        /// <summary>
        /// 唯一随机数
        /// </summary>
        /// <returns></returns>
        public static string GetNonceString()
        {
            // The "N" format gives 32 hex characters with no hyphens.
            return Guid.NewGuid().ToString("N").ToLower();
        }

        // Bytes转hex
        private static string BytesToHex(byte[] bytes)
        {
            // Gives two uppercase hex characters per byte; GenSignData lower-cases the result.
            return string.Join("", bytes.Select(m => m.ToString("X2")));
        }
        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string data)
        {
            // BitConverter writes hyphen-separated pairs such as "0A-1B"; dropping the hyphens
            // leaves 32 lowercase hex characters.
            return BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", "").ToLower();
        }
        /// <summary>
        /// 文件流md5签名
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string MD5Encrypt(FileStream data)
        {
            // Hashes from the stream's current position to its end and leaves the position at the
            // end.
            return BitConverter.ToString(MD5.Create().ComputeHash(data)).Replace("-", "").ToLower();
        }
        /// <summary>
        /// Hmac签名
        /// </summary>
        /// <param name="data"></param>
        /// <param name="secretKey"></param>
        /// <returns></returns>
        public static byte[] HMACSHA256Encrypt(string data, byte[] secretKey)
        {
            using HMACSHA256 hmac = new HMACSHA256(secretKey);
            // Returns 32 bytes. GenSignData feeds this output back in as the key of the next HMAC.
            return hmac.ComputeHash(Encoding.UTF8.GetBytes(data));
        }
        // Hmac签名
        /// <summary>
        /// Hmac签名
        /// </summary>
        /// <param name="data"></param>
        /// <param name="secretKey"></param>
        /// <returns></returns>
        public static byte[] HMACSHA256Encrypt(string data, string secretKey)
        {
            // The string key is taken as its UTF-8 bytes.
            return HMACSHA256Encrypt(data, Encoding.UTF8.GetBytes(secretKey));
        }
        /// <summary>
        /// Aes加密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="key"></param>
        /// <returns>Base64 of a random 16-byte IV followed by the ciphertext.</returns>
        public static string AesEncrypt(string str, string key)
        {
            Byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);
            // A fresh random IV per call means the same text and key give a different result each
            // time.
            var iv = RandomNumberGenerator.GetBytes(16);
            // The UTF-8 key must be a valid AES key size, for example 16 ASCII characters for
            // AES-128.
            var encrypted = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                IV = iv,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.ISO10126,
            }.CreateEncryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            // The IV is prepended so that AesDecrypt can recover it. A 5-byte text pads to one
            // 16-byte block, making 32 bytes, or 44 Base64 characters.
            return Convert.ToBase64String(iv.Concat(encrypted).ToArray());
        }
        /// <summary>
        /// Aes解密
        /// </summary>
        /// <param name="str">Base64 of the IV followed by the ciphertext, as AesEncrypt writes it.</param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AesDecrypt(string str, string key)
        {
            Byte[] toDecryptArray = Convert.FromBase64String(str);

            // The first 16 bytes are the IV and the ciphertext starts at offset 16, so the input
            // must decode to at least 16 bytes.
            var decrypted = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                IV = toDecryptArray.Take(16).ToArray(),
                Mode = CipherMode.CBC,
                Padding = PaddingMode.ISO10126,
            }.CreateDecryptor().TransformFinalBlock(toDecryptArray, 16, toDecryptArray.Length - 16);
            // The same key string must be used as in AesEncrypt.
            return Encoding.UTF8.GetString(decrypted);
        }


        /// <summary>
        /// 计算签名
        /// </summary>
        /// <param name="apiName"></param>
        /// <param name="option"></param>
        /// <param name="reqData"></param>
        /// <param name="method"></param>
        /// <param name="debug"></param>
        /// <returns></returns>
        public static string GenSignData(string apiName, SdkOption option, object reqData = null, string method = "POST", bool debug = false)
        {
            string ts = GetUnixTimestamp().ToString();
            string nonce = GetNonceString();
            // With no data the body is hashed as "{}", so the request must send the same
            // serialization for the server to match.
            var reqBody = "{}";
            if (reqData != null)
            {
                reqBody = JsonConvert.SerializeObject(reqData);
            }
            // Lowercase hex SHA-256 of the exact serialized body.
            var hashedcanonicalrequest = NETCore.Encrypt.Extensions.EncryptExtensions.SHA256(reqBody).ToLower();
            // Example: ts 1700000000, method POST and apiName /a give
            // "HmacSHA256\n1700000000\nPOST /a tp-link_request\n" followed by the body hash.
            string stringtosign = "HmacSHA256\n"+ts+"\n"+method+" "+ apiName+" tp-link_request\n" + hashedcanonicalrequest;

            //这个参数的处理过程(是用来生成签名中间过程的值)
            var secretDate = Common.HMACSHA256Encrypt(ts, option.SK);
            // Each step uses the previous HMAC output as its key, chaining timestamp, then
            // apiName, then the fixed string, so the signing key is bound to this second and this
            // API.
            var secretService = Common.HMACSHA256Encrypt(apiName, secretDate);
            var secretSigning = HMACSHA256Encrypt("tp-link", secretService);
            // The final HMAC over the string to sign, as lowercase hex, is the Signature.
            var finalSign = Common.BytesToHex(HMACSHA256Encrypt(stringtosign, secretSigning)).ToLower();
            // The nonce and TerminalId are sent in the header but are not part of the signed
            // string.
            string signData = $"Timestamp={ts},Nonce={nonce},AccessKey={option.AK},Signature={finalSign},TerminalId={option.TerminalId}";
            // Debug mode only prints each intermediate value to the console; the returned string
            // is the same either way.
            if (debug)
            {
                Console.WriteLine(@"计算哈希请求体 Hashed Canonical Request
Hashed Canonical Request = Crypto.SHA256(RequestBody).toString()");
                Console.WriteLine(hashedcanonicalrequest);
                Console.WriteLine("");

                Console.WriteLine(@"计算凭证域 Credential Scope
Credential Scope = method + "" "" + ApiName + "" "" + ""tp-link_request""");
                Console.WriteLine(method + " " + apiName + " tp-link_request");
                Console.WriteLine("");

                Console.WriteLine(@"计算待签名字符串 String To Sign
String To Sign = ""HmacSHA256\n""+ Timestamp + ""\n"" + Credential Scope + ""\n"" + Hashed Canonical Request");
                Console.WriteLine(stringtosign);
                Console.WriteLine("");

                Console.WriteLine(@"计算时间戳签名 Byte [] Secret Date
Secret Date = Crypto.HmacSHA256(Timestamp + "" "", SK)");
                Console.WriteLine(Common.BytesToHex(secretDate).ToLower());
                Console.WriteLine("");

                Console.WriteLine(@"ApiName签名串 Byte [] Secret Service
Secret Service = Crypto.HmacSHA256(ApiName, Secret Date)");

                Console.WriteLine(Common.BytesToHex(secretService).ToLower());
                Console.WriteLine("");

                Console.WriteLine(@"Tp-Link签名串 Byte [] Secret Signing
Secret Signing = Crypto.HmacSHA256(""tp-link"", Secret Service)");
                Console.WriteLine(Common.BytesToHex(secretSigning).ToLower());
                Console.WriteLine("");



                Console.WriteLine(@"最终签名 Fignal Sign
Final Sign = Crypto.HmacSHA256(String To Sign, Secret Signing).toString()");
                Console.WriteLine(finalSign);
                Console.WriteLine("");

                Console.WriteLine(@"最终请求头 X-Authorization
""X-Authorization"":""Timestamp=timestamp,Nonce=nonce,AccessKey=AK,Signature=Final Sign,TerminalId=terminalId""");

                Console.WriteLine(signData);
                Console.WriteLine("");
            }
            // The timestamp is read inside this method, so the value must be sent promptly after
            // it is generated.
            return signData;
        }
        /// <summary>
        /// 将一个对象转换为字典对象
        /// </summary>
        /// <example>var obj = new {Name = "test", Age = 17}.ToDictionary();</example>
        /// <param name="obj">要转换的对象实例</param>
        /// <returns>一个属性名+属性值的字典对象</returns>
        public static IDictionary<string, object> ToDictionary<T>(this T obj) where T : class
        {
            // A null object gives an empty dictionary rather than null.
            var result = new Dictionary<string, object>();
            if (obj == null)
            {
                return result;
            }

            // A JSON round trip drops null properties and applies any JSON attributes to the key
            // names.
            var json = JsonConvert.SerializeObject(obj, new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore
            });
            if (json == null)
            {
                return result;
            }

            // Nested objects come back as JSON tokens, not as dictionaries, and whole numbers come
            // back as long.
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(json) ?? result;
        }
        /// <summary>
        /// 获取枚举的Description属性描述
        /// </summary>
        /// <param name="em"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum em)
        {
            // ToString gives the member name, and GetField looks up the public static field that
            // carries the attributes.
            FieldInfo info = em.GetType().GetField(em.ToString());
            // A value with no named field (a cast number or a flags combination) gives its text.
            return info == null ? em.ToString() : info.GetDescription();
        }
        /// <summary>
        /// 获取类属性的Description属性描述
        /// </summary>
        /// <param name="type"></param>
        /// <param name="proName"></param>
        /// <returns></returns>
        public static string GetDescription(this Type type, string proName)
        {
            // An unknown property name is returned unchanged.
            var pro = type.GetProperty(proName);
            string val = proName;
            if (pro != null)
            {
                val = pro.GetDescription();
            }
            return val;
        }
        /// <summary>
        /// 获取Description属性描述
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static string GetDescription(this MemberInfo info)
        {
            // Inherited attributes are not searched because the second argument is false.
            DescriptionAttribute[] infos = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
            string desc = info.Name;
            // With no attribute the member name is kept; otherwise the last attribute read wins.
            foreach (DescriptionAttribute da in infos)
            {
                desc = da.Description;

            }
            return desc;
        }
        /// <summary>
        /// Builds "name=value" pairs from the object's public properties, for example "?" plus new
        /// { a = 1, b = "x y" } gives "?a=1&amp;b=x%20y". Values are escaped but names are not, a
        /// null value becomes an empty string, and an object with no properties yields only the
        /// prefix.
        /// </summary>
        public static string ToQueryString(this object obj, string prefix = "")
        {
            if (obj == null)
            {
                return "";
            }
            // Pairs follow the order GetProperties returns.
            IEnumerable<KeyValuePair<string, object>> properties = 
                obj.GetType().GetProperties()
                .Select(property => new KeyValuePair<string, object>(property.Name, property.GetValue(obj)));
            return prefix + string.Join("&", properties.Select(m => $"{m.Key}={Uri.EscapeDataString($"{m.Value}")}"));
        }
    }
}
