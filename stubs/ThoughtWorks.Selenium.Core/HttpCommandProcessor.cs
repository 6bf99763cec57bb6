// Stand-in for Selenium RC's .NET client: sends RC commands to the server over HTTP.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace ThoughtWorks.Selenium.Core
{
    public class HttpCommandProcessor
    {
        private readonly string _url;

        public HttpCommandProcessor(string serverHost, int serverPort)
        {
            _url = string.Format("http://{0}:{1}/selenium-server/driver/", serverHost, serverPort);
        }

        /// <summary>
        /// Posts the command and returns what follows "OK," in the answer; any other answer throws
        /// with the server's text.
        /// </summary>
        public string DoCommand(string command, string sessionId, params string[] args)
        {
            var fields = new NameValueCollection { { "cmd", command } };
            for (var i = 0; i < args.Length; i++)
            {
                fields.Add((i + 1).ToString(), args[i]);
            }
            if (sessionId != null)
            {
                fields.Add("sessionId", sessionId);
            }

            using (var client = new WebClient())
            {
                client.Proxy = null;
                var answer = Encoding.UTF8.GetString(client.UploadValues(_url, fields));
                if (!answer.StartsWith("OK"))
                {
                    throw new InvalidOperationException(answer);
                }
                return answer.Length > 3 ? answer.Substring(3) : string.Empty;
            }
        }
    }
}
