// Stand-in for the web framework's HTTP handler contract (DevExpress.Web): a subscriber that the framework's HTTP
// module asks whether a request is its own (RequestRecipient) and then lets answer it (ProcessRequest).
using System.Web;
using System.Web.SessionState;

namespace DevExpress.Web {
	public interface IHttpHandlerSubscriber {
		void ProcessRequest(HttpContext context);
		bool RequestRecipient(HttpRequest request);
		SessionStateBehavior SessionStateBehavior { get; }
	}
}
