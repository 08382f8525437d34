/*
 * Wires custom pieces into a WCF REST host: a content-type mapper that hands every request body to
 * the dispatcher as raw bytes, a body writer that emits a byte array as a raw message body, and an
 * authorization manager that adds CORS headers to each response and then gates the call. The
 * manager lets OPTIONS requests through, checks an HS256 JWT whenever an Authorization header is
 * present, and otherwise admits only a fixed set of operations. GetJwt issues tokens in the shape
 * CheckAccessCore reads back, and both use the same base64url secret from app settings.
 */
using Jose;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Xml;

namespace namespaceTorrinixMobile
{
    /// <summary>
    /// Create a custom message Payload Formatter inheriting WebContentTypeMapper
    /// </summary>
    public class NewtonsoftJsonContentTypeMapper : WebContentTypeMapper
    {
        /// <summary>
        /// We want to override the GetMessageFormat method. We are creating a Raw request instead of just json.
        /// </summary>
        public override WebContentFormat GetMessageFormatForContentType(string contentType)
        {
            // The content type is ignored, so JSON, XML, form data or a missing type all reach the
            // operation as unparsed bytes.
            return WebContentFormat.Raw;
        }
    }

    /// <summary>
    /// Wraps a byte array as a message body so an operation can reply with bytes it has already
    /// serialized.
    /// </summary>
    public class RawBodyWriter : BodyWriter
    {
        private readonly byte[] _content;

        /// <summary>
        /// Passing true marks the body as buffered, so WCF may write it more than once.
        /// </summary>
        public RawBodyWriter(byte[] content) : base(true)
        {
            _content = content;
        }

        protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
        {
            // The bytes go out base64-encoded inside a Binary element, the element the web message
            // encoder unwraps into raw bytes for Raw content.
            writer.WriteStartElement("Binary");
            writer.WriteBase64(_content, 0, _content.Length);
            writer.WriteEndElement();
        }
    }

    public class DistributorValidator : ServiceAuthorizationManager
    {
        /// <summary>
        /// Read once when the type is first used; it must be base64url text, since each use runs it
        /// through Base64UrlDecode.
        /// </summary>
        static readonly string _secretKey = ConfigurationManager.AppSettings["JwtSecretKey"];
        /// <summary>
        /// Compared ordinally against the WCF operation name, so matching is case-sensitive.
        /// </summary>
        private static readonly string[] _anonymousOperations =
        {
            "health", "getUserMobile", "teste", "checkCacheST", "checkCacheLote", "checkCacheAlveolo"
        };
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            // The CORS headers are added before any check, so even refused requests carry them.
            WebOperationContext.Current.OutgoingResponse.Headers["Access-Control-Allow-Origin"] = "*";
            WebOperationContext.Current.OutgoingResponse.Headers["Access-Control-Allow-Methods"] = "GET,POST,PUT,DELETE,OPTIONS";
            WebOperationContext.Current.OutgoingResponse.Headers["Access-Control-Allow-Headers"] = "rejectunauthorized, Cache-Control, Pragma, Origin, Authorization, Content-Type, X-Requested-With,Accept";
            WebOperationContext.Current.OutgoingResponse.Headers["Access-Control-Max-Age"] = "1728000";
            if (WebOperationContext.Current.IncomingRequest.Method == "OPTIONS")
            {
                return true;
            }
            string authHeader = WebOperationContext.Current.IncomingRequest.Headers["Authorization"];
            if (authHeader != null && authHeader != string.Empty)
            {
                //Bearer token
                var gettokenbregear = authHeader.Split(' ')[1];
                // The token is the second space-separated part of the header: "Bearer abc" gives
                // "abc". The key is decoded on every request.
                byte[] secretKey = Base64UrlDecode(_secretKey);
                // Jose checks the HS256 signature against the key and returns the payload JSON; a
                // wrong signature or a malformed token throws instead of returning false.
                var tokenInfo = Jose.JWT.Decode(gettokenbregear, secretKey, JwsAlgorithm.HS256);
                var tokenInfoObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(tokenInfo);
                // expire holds DateTime ticks as a string; a GetJwt token lies about 3.16e15 ticks
                // (ten years) ahead of the local clock, so it passes until then.
                if (tokenInfoObject["user"] != null && Convert.ToInt64(tokenInfoObject["expire"]) > DateTime.Now.Ticks)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                string localPath = operationContext.IncomingMessageHeaders.To.LocalPath;
                object operationName;
                operationContext.IncomingMessageProperties.TryGetValue("HttpOperationName", out operationName);
                // A missing HttpOperationName leaves null, which matches no entry; the path
                // /ZenleVik/ must match exactly, trailing slash included.
                if (!_anonymousOperations.Contains(operationName as string, StringComparer.Ordinal) && localPath != "/ZenleVik/")
                {
                    // Throwing gives a 401 with a Basic challenge, unlike the plain denial a false
                    // return produces.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("WWW-Authenticate: Basic realm=\"MyWCFService\"");
                    throw new WebFaultException(HttpStatusCode.Unauthorized);
                }
                return true;
            }
        }
        private byte[] Base64UrlDecode(string arg)
        {
            string s = arg;
            s = s.Replace('-', '+'); // 62nd char of encoding
            s = s.Replace('_', '/'); // 63rd char of encoding

            // Base64url drops padding, and the length remainder restores it: 22 characters leave
            // 2, so "==" makes 24; a remainder of 1 can't occur in valid input.
            switch (s.Length % 4) // Pad with trailing '='s
            {
                case 0: break; // No pad chars in this case
                case 2: s += "=="; break; // Two pad chars
                case 3: s += "="; break;  // One pad char
                default: throw new System.Exception("Illegal base64url string!");
            }

            return Convert.FromBase64String(s);
        }

        public string GetJwt(string user)
        {
            byte[] secretKey = Base64UrlDecode(_secretKey);
            // The expiry is ten years from the local clock, written as a tick string that
            // CheckAccessCore parses back with Convert.ToInt64.
            var twentyyearsNow = DateTime.Now;
            twentyyearsNow = twentyyearsNow.AddYears(10);
            var expire = twentyyearsNow.Ticks;
            var payload = new Dictionary<string, object>()
            {
                { "user", user},
                { "expire", expire.ToString() }
            };
            var token = Jose.JWT.Encode(payload, secretKey, JwsAlgorithm.HS256);
            return token;
        }
    }
    /// <summary>
    /// Lets WCF configuration name NewtonsoftJsonBehavior; BehaviorType and CreateBehavior must
    /// keep naming the same type.
    /// </summary>
    public class NewtonsoftJsonBehaviorExtension : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get
            {
                return typeof(NewtonsoftJsonBehavior);
            }
        }

        protected override object CreateBehavior()
        {
            return new NewtonsoftJsonBehavior();
        }
    }

}
