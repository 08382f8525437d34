// Stand-in: Mono's System.ServiceModel.Web lacks WebFaultException, which .NET's WCF host has.
// This class of the same full name lets DistributorValidator compile and run under Mono (see README).
using System.Net;

namespace System.ServiceModel.Web
{
    public class WebFaultException : FaultException
    {
        public WebFaultException(HttpStatusCode statusCode) : base(statusCode.ToString())
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
