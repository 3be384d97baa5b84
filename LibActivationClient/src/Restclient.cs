using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace LibActivationClient
{
    public class RestClient
    {
        private readonly HttpClient httpClient;
        private readonly String baseUrl;
        private readonly String apiKey;

        public RestClient(string baseUrl)
        {
            var handler = new HttpClientHandler();
            httpClient = new HttpClient(handler);
            this.baseUrl = baseUrl;
        }

        public HttpResponse Delete(String path)
        {
            HttpRequestMessage message = GetBaseMessage(path);
            message.Method = HttpMethod.Delete;
            HttpResponseMessage result = httpClient.SendAsync(message).Result;
            return new HttpResponse(result);
        }

        public HttpResponse Get(String path)
        {
            HttpRequestMessage message = GetBaseMessage(path);
            message.Method = HttpMethod.Get;
            HttpResponseMessage result = httpClient.SendAsync(message).Result;
            return new HttpResponse(result);
        }

        /// <summary>
        /// Do a post request to url. The data will be send as json in a json content
        /// with utf-8 encoding.
        /// </summary>
        /// <param name="url">path for the post request.</param>
        /// <param name="data">json data for the request.</param>
        /// <returns>HttpResponse object of the result from the server.</returns>
        public HttpResponse Post(String url, String data)
        {
            return DoJson(url, data, HttpMethod.Post);
        }

        /// <summary>
        /// Serializes the object using JSON.NET to JSON and send it via a Post request
        /// to the server of url.
        /// </summary>
        /// <param name="url">path for the post request.</param>
        /// <param name="o"></param>
        /// <returns>HttpResponse object of the result from the server.</returns>
        public HttpResponse PostJsonObject(String url, Object o)
        {
            String json = SerializeObject(o);
            return DoJson(url, json, HttpMethod.Post);
        }

        public HttpResponse PostMultipart(String path, List<MultiPartEntry> data)
        {
            MultipartFormDataContent content = new MultipartFormDataContent("SOLVIDOR-BOUNDARY");
            foreach (MultiPartEntry entry in data)
            {
                ByteArrayContent newcontent = new ByteArrayContent(entry.data);
                newcontent.Headers.ContentType = MediaTypeHeaderValue.Parse(entry.contentType);
                content.Add(newcontent, entry.name, entry.fileName);
            }

            HttpResponseMessage msg = httpClient.PostAsync(baseUrl + path, content).Result;
            return new HttpResponse(msg);
        }

        public HttpResponse Put(String path)
        {
            HttpRequestMessage message = GetBaseMessage(path);
            message.Method = HttpMethod.Put;
            HttpResponseMessage result = httpClient.SendAsync(message).Result;
            return new HttpResponse(result);
        }

        public HttpResponse PutJsonObject(String url, Object o)
        {
            String json = SerializeObject(o);
            return DoJson(url, json, HttpMethod.Put);
        }

        private HttpResponse DoJson(String path, String json, HttpMethod m)
        {
            StringContent content
                = new StringContent(json, Encoding.UTF8, "application/json");
            HttpRequestMessage message = GetBaseMessage(path);
            message.Method = m;
            message.Content = content;

            // Use the HttpClient Class for the Http Request.
            HttpResponseMessage result = httpClient.SendAsync(message).Result;
            return new HttpResponse(result);
        }

        private HttpRequestMessage GetBaseMessage(String path)
        {
            HttpRequestMessage message = new HttpRequestMessage();
            message.RequestUri = new Uri(baseUrl + path);
            if (apiKey != null)
            {
                message.Headers.Add("Authorization", String.Format("ApiKey {0}", apiKey));
            }
            return message;
        }

        private string SerializeObject(Object o)
        {
            return JsonConvert.SerializeObject(o);
        }
    }
}
