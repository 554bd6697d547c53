using System;
using System.Net;

namespace PrintWayBill
{
    /// <summary>
    /// A WebClient whose requests give up after Timeout milliseconds with a WebException.
    /// </summary>
    public class WebClientWithTimeout : WebClient
    {
        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = Timeout;
            return request;
        }
    }
}
