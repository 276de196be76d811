/*
 * Keeps an access token in an encrypted JSON file under the application base directory. Reading
 * AccessTokenInfo returns the stored token while it is unexpired, otherwise fetches a new one.
 * Assigning the property, as CreateAccessTokenInfoAsync does on success, writes it back through
 * Save.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PELVAVIO.TPLINK.SDK.Models.Response.Enterprise;

namespace PELVAVIO.TPLINK.SDK.Services
{
    internal class AccessTokenService
    {
        /// <summary>
        /// The same key must serve encryption in Save and decryption in LoadAsync.
        /// </summary>
        private const string AES_KEY = "CHANGE_ME_16CHAR";
        private readonly string _dataFilePath = Path.Combine(AppContext.BaseDirectory, "App_Data", "tplink", "access_token.json");

        public AccessTokenService()
        {
        }

        /// <summary>
        /// The getter runs LoadAsync on the thread pool and blocks until it ends, so every read may
        /// hit disk or the network, and a caller's synchronization context is never waited on; the
        /// setter writes the file through Save.
        /// </summary>
        public AccessTokenInfo AccessTokenInfo { get => Task.Run(LoadAsync).Result; set => Save(value); }

        public async Task<AccessTokenInfo?> CreateAccessTokenInfoAsync()
        {    
            var res = await SdkClient.Enterprise.CreateAccessTokenAsync();
            if (res.IsSuccess && res.Result != null)
            {
                // Goes through the property setter, so the new token is written to disk before it
                // is returned.
                AccessTokenInfo = res.Result;
                return res.Result;
            }

            // On failure nothing is written, and callers, including the property getter, receive
            // null.
            return null;
        }

        /// <summary>
        /// Every path that lacks a usable token ends in a fresh request: a missing or empty file, a
        /// null or expired token, or an exception in the try block.
        /// </summary>
        private async Task<AccessTokenInfo?> LoadAsync()
        {
            if (File.Exists(_dataFilePath))
            {
                // This read sits outside the try, so an I/O error here propagates instead of
                // requesting a new token.
                var json = File.ReadAllText(_dataFilePath);
                try
                {
                    if (!string.IsNullOrEmpty(json))
                    {
                        var accessToken = JsonConvert.DeserializeObject<AccessTokenInfo>(Common.AesDecrypt(json, AES_KEY));
                        if (accessToken == null || accessToken.IsExpired)
                        {
                            return await CreateAccessTokenInfoAsync();
                        }

                        return accessToken;
                    }
                    else
                    {
                        return await CreateAccessTokenInfoAsync();
                    }
                }
                catch
                {
                    return await CreateAccessTokenInfoAsync();
                }
            }
            else
            {
                return await CreateAccessTokenInfoAsync();
            }
        }

        private void Save(AccessTokenInfo accessToken)
        {
            // A null token leaves any existing file in place.
            if (accessToken == null)
            {
                return;
            }

            var json = JsonConvert.SerializeObject(accessToken);
            var dir = Path.GetDirectoryName(_dataFilePath);

            // Creates App_Data/tplink on the first save; the write then replaces the whole file.
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir!);
            }

            File.WriteAllText(_dataFilePath, Common.AesEncrypt(json, AES_KEY));
        }
    }
}
