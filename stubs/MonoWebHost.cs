// Stand-in for what .NET's WCF web host does and Mono's lacks (see README and shared mono-wcf notes):
// it calls the configured ServiceAuthorizationManager once the operation is selected, hands the
// formatters the request body as .NET does, turns replies into messages Mono can write, answers
// exceptions with a status code, and waits for operations that return a Task.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace namespaceTorrinixMobile
{
    public class MonoWebHost : IEndpointBehavior, IDispatchOperationSelector, IErrorHandler
    {
        private IDispatchOperationSelector _selector;
        private ServiceAuthorizationManager _manager;

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            _manager = endpointDispatcher.ChannelDispatcher.Host.Description.Behaviors.Find<ServiceAuthorizationBehavior>().ServiceAuthorizationManager;
            _selector = endpointDispatcher.DispatchRuntime.OperationSelector;
            endpointDispatcher.DispatchRuntime.OperationSelector = this;
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(this);
            foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                operation.Formatter = new MonoFormatter(operation.Formatter, endpoint.Contract.Operations.Find(operation.Name).Messages[1].Body.ReturnValue.Type == typeof(void));
                operation.Invoker = new MonoInvoker(operation.Invoker);
            }
        }

        public string SelectOperation(ref Message message)
        {
            var name = _selector.SelectOperation(ref message);
            message.Properties["HttpOperationName"] = name;
            if (!_manager.CheckAccess(OperationContext.Current))
            {
                throw new WebFaultException(HttpStatusCode.Unauthorized);
            }
            return name;
        }

        // Mono sends the fault of ProvideFault only when no handler says it handled the error.
        public bool HandleError(Exception error) => false;

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var status = (error as WebFaultException)?.StatusCode ?? HttpStatusCode.InternalServerError;
            fault = Reply(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(error.Message)), status);
        }

        /// <summary>
        /// A reply Mono can write (its internal RawMessage): the body, the status, and the headers put on the outgoing response.
        /// </summary>
        internal static Message Reply(byte[] body, HttpStatusCode status)
        {
            var raw = typeof(WebHttpBehavior).Assembly.GetType("System.ServiceModel.Dispatcher.WebMessageFormatter+RawMessage");
            var message = (Message)Activator.CreateInstance(raw, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new MemoryStream(body) }, null);
            message.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Raw));
            var response = new HttpResponseMessageProperty { StatusCode = status };
            if (OperationContext.Current != null)
            {
                response.Headers.Add(WebOperationContext.Current.OutgoingResponse.Headers);
            }
            if (body.Length > 0)
            {
                response.Headers["Content-Type"] = "application/json; charset=utf-8";
            }
            message.Properties.Add(HttpResponseMessageProperty.Name, response);
            return message;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }

    internal class MonoFormatter : IDispatchMessageFormatter
    {
        private readonly IDispatchMessageFormatter _inner;
        private readonly bool _void;

        public MonoFormatter(IDispatchMessageFormatter inner, bool isVoid)
        {
            _inner = inner;
            _void = isVoid;
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            if (message.GetType().GetProperty("Stream")?.GetValue(message) is Stream stream)
            {
                var body = new MemoryStream();
                stream.CopyTo(body);
                var raw = Message.CreateMessage(message.Version, null, new RawBodyWriter(body.ToArray()));
                raw.Headers.CopyHeadersFrom(message);
                raw.Properties.CopyProperties(message.Properties);
                message = raw;
            }
            _inner.DeserializeRequest(message, parameters);
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            if (_void)
            {
                return MonoWebHost.Reply(new byte[0], HttpStatusCode.OK);
            }
            var reader = _inner.SerializeReply(messageVersion, parameters, result).GetReaderAtBodyContents();
            reader.ReadStartElement("Binary");
            return MonoWebHost.Reply(reader.ReadContentAsBase64(), HttpStatusCode.OK);
        }
    }

    internal class MonoInvoker : IOperationInvoker
    {
        private readonly IOperationInvoker _inner;

        public MonoInvoker(IOperationInvoker inner)
        {
            _inner = inner;
        }

        public bool IsSynchronous => true;
        public object[] AllocateInputs() => _inner.AllocateInputs();

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            var result = _inner.Invoke(instance, inputs, out outputs);
            // WCF's own invoker completes an operation that returns a Task asynchronously. This
            // one reads the task's Result instead, which blocks the request thread until the task
            // ends.
            return result is Task task ? task.GetType().GetProperty("Result").GetValue(task) : result;
        }

        /// <summary>
        /// Begin and End invocation is not provided here at all. Because IsSynchronous is true, the
        /// dispatcher calls only Invoke.
        /// </summary>
        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => throw new NotSupportedException();
        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => throw new NotSupportedException();
    }
}
