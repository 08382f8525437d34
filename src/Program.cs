/*
 * Hosts the ZenleVik service as a WCF web endpoint and blocks the main thread forever so the host
 * stays open. The JSON content-type mapper and the MonoWebHost endpoint behavior are attached to
 * the first endpoint before Open, because the dispatcher is built during Open.
 * NewtonsoftJsonBehavior chooses a Newtonsoft.Json formatter only for POST request bodies and for
 * replies that carry a value. Every other case goes to WebHttpBehavior's own formatters.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading;
using WSTeamInfrastructure.Mappers.JSON;

namespace namespaceTorrinixMobile
{
    /// <summary>
    /// WebHttpBehavior whose bodies are read and written with Newtonsoft.Json (see NewtonsoftJsonDispatchFormatter).
    /// </summary>
    public class NewtonsoftJsonBehavior : WebHttpBehavior
    {
        protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            // An operation marked WebGet has no WebInvokeAttribute, so Find returns null and the
            // null-conditional gives a null method. That makes the test false and keeps the base
            // formatter, which binds query-string parameters.
            if (operationDescription.Behaviors.Find<WebInvokeAttribute>()?.Method == "POST")
            {
                return new NewtonsoftJsonDispatchFormatter(operationDescription);
            }
            return base.GetRequestDispatchFormatter(operationDescription, endpoint);
        }

        protected override IDispatchMessageFormatter GetReplyDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            // Messages[1] is the reply message, and a one-way operation has only the request
            // message. A void return has nothing to serialize, so both cases stay with the base
            // reply formatter.
            if (operationDescription.Messages.Count < 2 || operationDescription.Messages[1].Body.ReturnValue.Type == typeof(void))
            {
                return base.GetReplyDispatchFormatter(operationDescription, endpoint);
            }
            return new NewtonsoftJsonDispatchFormatter(operationDescription);
        }
    }

    public class Program
    {
        public static void Main()
        {
            using (var host = new WebServiceHost(typeof(ZenleVik)))
            {
                var endpoint = host.Description.Endpoints[0];
                ((WebHttpBinding)endpoint.Binding).ContentTypeMapper = new NewtonsoftJsonContentTypeMapper();
                // MonoWebHost.ApplyDispatchBehavior runs during Open and replaces the operation
                // selector, formatters and invokers that Open builds.
                endpoint.Behaviors.Add(new MonoWebHost());
                host.Open();
                Console.WriteLine("ZenleVik listening on " + endpoint.Address);
                // Main never returns normally, so the using block only disposes the host if an
                // exception escapes.
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
