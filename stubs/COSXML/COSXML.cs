// Stand-in for the COSXML object-storage SDK (not served here), with only the members that src/
// calls. It really sends each file: an HTTP PUT of its bytes, with the session token, to
// {COSXML_ENDPOINT}/{region}/{bucket}/{key}. The COSXML_ENDPOINT environment variable names the
// store, which here is the platform stand-in of stubs/Platform.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using COSXML.Auth;
using COSXML.CosException;

namespace COSXML
{
    public class CosXmlConfig
    {
        public string Region { get; private set; } = string.Empty;

        /// <summary>
        /// Nothing in this stub reads the flag, while in the COSXML SDK SetDebugLog turns on the
        /// SDK's debug logging.
        /// </summary>
        public bool IsDebugLog { get; private set; }

        public class Builder
        {
            private readonly CosXmlConfig config = new CosXmlConfig();

            public Builder SetRegion(string region)
            {
                config.Region = region;
                return this;
            }

            public Builder SetDebugLog(bool debugLog)
            {
                config.IsDebugLog = debugLog;
                return this;
            }

            public CosXmlConfig Build() => config;
        }
    }

    public class CosXmlServer
    {
        public CosXmlServer(CosXmlConfig config, QCloudCredentialProvider credentialProvider)
        {
            Config = config;
            CredentialProvider = credentialProvider;
        }

        public CosXmlConfig Config { get; }

        public QCloudCredentialProvider CredentialProvider { get; }
    }
}

namespace COSXML.Auth
{
    public abstract class QCloudCredentialProvider
    {
        /// <summary>
        /// Header names and values that authorise a request to the store.
        /// </summary>
        public abstract (string Name, string Value)[] GetHeaders();
    }

    public class DefaultSessionQCloudCredentialProvider : QCloudCredentialProvider
    {
        private readonly string tmpSecretId;
        private readonly long tmpExpiredTime;
        private readonly string sessionToken;

        /// <summary>
        /// This stub drops tmpSecretKey and sends the other values as plain headers, while the
        /// COSXML provider signs each request with the secret key.
        /// </summary>
        public DefaultSessionQCloudCredentialProvider(string tmpSecretId, string tmpSecretKey, long tmpExpiredTime, string sessionToken)
        {
            this.tmpSecretId = tmpSecretId;
            this.tmpExpiredTime = tmpExpiredTime;
            this.sessionToken = sessionToken;
        }

        public override (string Name, string Value)[] GetHeaders() => new[]
        {
            ("x-cos-secret-id", tmpSecretId),
            ("x-cos-expired-time", tmpExpiredTime.ToString()),
            ("x-cos-security-token", sessionToken),
        };
    }
}

namespace COSXML.CosException
{
    public class CosClientException : Exception
    {
        public CosClientException(string message, Exception? inner = null) : base(message, inner)
        {
        }
    }

    public class CosServerException : Exception
    {
        public CosServerException(int statusCode, string body) : base($"HTTP {statusCode}")
        {
            StatusCode = statusCode;
            Body = body;
        }

        public int StatusCode { get; }

        public string Body { get; }

        public string GetInfo() => $"statusCode={StatusCode}, body={Body}";
    }
}

namespace COSXML.Transfer
{
    /// <summary>
    /// This stub leaves it empty, while the COSXML TransferConfig carries the part sizes that
    /// decide when an upload is split into parts.
    /// </summary>
    public class TransferConfig
    {
    }

    public class TransferManager
    {
        private readonly CosXmlServer cosXmlServer;

        public TransferManager(CosXmlServer cosXmlServer, TransferConfig transferConfig)
        {
            this.cosXmlServer = cosXmlServer;
        }

        public async Task<COSXMLUploadTask.UploadTaskResult> UploadAsync(COSXMLUploadTask uploadTask)
        {
            var endpoint = Environment.GetEnvironmentVariable("COSXML_ENDPOINT");
            if (string.IsNullOrEmpty(endpoint))
            {
                throw new CosClientException("COSXML_ENDPOINT is not set");
            }
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(uploadTask.SrcPath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw new CosClientException(e.Message, e);
            }

            var url = $"{endpoint.TrimEnd('/')}/{cosXmlServer.Config.Region}/{uploadTask.Bucket}/{uploadTask.Key}";
            using var request = new HttpRequestMessage(HttpMethod.Put, url) { Content = new ByteArrayContent(bytes) };
            foreach (var (name, value) in cosXmlServer.CredentialProvider.GetHeaders())
            {
                request.Headers.Add(name, value);
            }
            // This stub reports progress only twice, at zero and after the PUT succeeds, while a
            // COSXML upload task reports as the bytes go out.
            uploadTask.progressCallback?.Invoke(0, bytes.Length);
            using var client = new HttpClient();
            HttpResponseMessage response;
            try
            {
                response = await client.SendAsync(request);
            }
            catch (HttpRequestException e)
            {
                throw new CosClientException(e.Message, e);
            }
            using (response)
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw new CosServerException((int)response.StatusCode, await response.Content.ReadAsStringAsync());
                }
                uploadTask.progressCallback?.Invoke(bytes.Length, bytes.Length);
                return new COSXMLUploadTask.UploadTaskResult
                {
                    httpCode = (int)response.StatusCode,
                    eTag = response.Headers.ETag?.Tag ?? string.Empty,
                };
            }
        }
    }

    public class COSXMLUploadTask
    {
        public COSXMLUploadTask(string bucket, string key)
        {
            Bucket = bucket;
            Key = key;
        }

        public string Bucket { get; }

        public string Key { get; }

        public string SrcPath { get; private set; } = string.Empty;

        /// <summary>
        /// Called with the bytes sent so far and the file's length.
        /// </summary>
        public Action<long, long>? progressCallback;

        public void SetSrcPath(string srcPath)
        {
            SrcPath = srcPath;
        }

        public class UploadTaskResult
        {
            public int httpCode;

            public string eTag = string.Empty;

            public string GetResultInfo() => $"httpCode={httpCode}, eTag={eTag}";
        }
    }
}
