/*
 * Sends blocking JSON GET and POST requests through one shared HttpClient and turns each reply
 * into a BaseApiResponse<T>. Get and Post lock the client, rebuild its default headers with the
 * current AccessToken, wait for the reply and pass it to GetContent. GetContent either parses the
 * body or builds an error Status from the HTTP code. Any exception, including the one GetContent
 * throws for unlisted codes, is swallowed, so callers get a response object back and must check
 * Success rather than catch.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Ixvatec.Core.Models.DTOs;

namespace BusTracker.Core.Services
{
	public class WebApiService
	{
		/// <summary>
		/// Every call shares this client. The lock in Get and Post keeps one request's header setup
		/// from mixing with another's, because DefaultRequestHeaders apply to the whole client.
		/// </summary>
		HttpClient _httpClient;
		public static event EventHandler SessionExpired;

		public string AccessToken { get; set; }
		public DateTime AccessTokenExpirationDate { get; set; }

		public bool ShouldUpdateAccessToken
		{
			get
			{
				// Compared with local time. An expiration that was never set is DateTime.MinValue,
				// so this reads true until a date is assigned.
				return this.AccessTokenExpirationDate < DateTime.Now;
			}
		}

		public WebApiService()
		{
			// A request that runs longer than 30 seconds is cancelled, and Get or Post swallows
			// the resulting exception.
			this._httpClient = new HttpClient()
			{
				Timeout = TimeSpan.FromMilliseconds(30000)
			};
		}

		#region Web Methods

		public BaseApiResponse<T> Get<T>(string url, Dictionary<string, string> headers = null) where T : class, new()
		{
			lock (_httpClient)
			{
				var responseModel = new BaseApiResponse<T>();

				try
				{
					// The headers are reset on every call, so each request carries the AccessToken
					// value current at the time of the call and only this call's own headers.
					_httpClient.DefaultRequestHeaders.Clear();

					if (headers?.Count > 0)
					{
						foreach (var header in headers)
						{
							_httpClient.DefaultRequestHeaders.Add(header.Key, header.Value);
						}
					}

					_httpClient.DefaultRequestHeaders.Add("ContentType", "application/json");
					_httpClient.DefaultRequestHeaders.Add("Authorization", "bearer " + AccessToken);

					// Result blocks the calling thread until the reply arrives, and the lock is
					// held all that time, so concurrent calls run one after another.
					var result = _httpClient.GetAsync(url).Result;
					responseModel = GetContent<T>(result);
				}
				catch (Exception)
				{
				}

				return responseModel;
			}
		}

		public BaseApiResponse<T> Post<T>(string url, string body) where T : class, new()
		{
			lock (_httpClient)
			{
				var responseModel = new BaseApiResponse<T>();

				try
				{
					// A null body makes StringContent throw, and the method then returns the blank
					// response created above.
					var content = new StringContent(body, Encoding.UTF8, "application/json");

					// Post adds no headers from the caller, only these two.
					_httpClient.DefaultRequestHeaders.Clear();
					_httpClient.DefaultRequestHeaders.Add("ContentType", "application/json");
					_httpClient.DefaultRequestHeaders.Add("Authorization", "bearer " + AccessToken);

					var result = _httpClient.PostAsync(url, content).Result;
					responseModel = GetContent<T>(result);
				}
				catch (Exception)
				{
				}

				return responseModel;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only a success status or a 400 has its body parsed. That JSON uses dates in dd-MM-yyyy HH:mm:ss
		/// format, and Success is then decided by Status.Id == 0 rather than by the HTTP status. A
		/// Status.Id of -2 has its text replaced with the fixed Georgian message.
		/// </summary>
		private BaseApiResponse<T> GetContent<T>(HttpResponseMessage result)
		{
			// This value is kept only when the body deserializes to null, and Success is still
			// recomputed below. For example, a 200 with an empty body leaves Status null and
			// Success false.
			var response = new BaseApiResponse<T> { Success = result.IsSuccessStatusCode };


			if (result.IsSuccessStatusCode || result.StatusCode == HttpStatusCode.BadRequest)
			{
				var incorrectRequestMessage = $"Error {((int)result.StatusCode).ToString()} - მოთხოვნა არასწორია (RS მოხმარებელს არ აქვს აღნიშნული მოთხოვნის განხორციელების უფლება ან ობიექტს აკლია აუცილებელი პარამეტრები)";  

				var content = result.Content.ReadAsStringAsync().Result;

				var settings = new JsonSerializerSettings
				{
					DateFormatString = "dd-MM-yyyy HH:mm:ss",
					Formatting = Formatting.Indented
				};

				// Malformed JSON throws here, and the catch in Get or Post handles it.
				response = JsonConvert.DeserializeObject<BaseApiResponse<T>>(content, settings) ?? response;

				response.Success = response.Status?.Id == 0;
				if (response.Status != null)
					response.Status.Text = response.Status.Id == -2 ? incorrectRequestMessage : response.Status.Text;

				return response;
			}
			else if (result.StatusCode == HttpStatusCode.BadRequest)
			{
				var errorMessage = $"Error {((int)result.StatusCode).ToString()} - მოთხოვნა არასწორია (RS მოხმარებელს არ აქვს აღნიშნული მოთხოვნის განხორციელების უფლება ან ობიექტს აკლია აუცილებელი პარამეტრები)";

				response.Success = false;
				response.Error = errorMessage;
				response.Status = new Status { Id = (int)result.StatusCode * -1, Text = errorMessage };

				return response;
			}
			else if (result.StatusCode == HttpStatusCode.Unauthorized)
			{
				var errorMessage = $"{result.StatusCode} - მოთხოვნა არაავტორიზებულია";

				response.Success = false;
				response.Error = errorMessage;
				response.Status = new Status { Id = (int)result.StatusCode * -1, Text = errorMessage };

				return response;
			}
			else if (result.StatusCode == HttpStatusCode.Forbidden)
			{
				var errorMessage = $"{result.StatusCode} - წვდომა აკრძალულია";

				response.Success = false;
				response.Error = errorMessage;
				response.Status = new Status { Id = (int)result.StatusCode * -1, Text = errorMessage };

				return response;
			}
			else if (result.StatusCode == HttpStatusCode.NotFound)
			{
				var errorMessage = $"{result.StatusCode} - რესურსი არ მოიძებნა";

				response.Success = false;
				response.Error = errorMessage;
				// Status.Id is the negated HTTP code, so a 404 becomes -404, and Error and
				// Status.Text hold the same message.
				response.Status = new Status { Id = (int)result.StatusCode * -1, Text = errorMessage };

				return response;
			}
			else if (result.StatusCode == HttpStatusCode.InternalServerError || result.StatusCode == HttpStatusCode.ServiceUnavailable)
			{
				var errorMessage = $"{result.StatusCode} - სერვერი დროებით მიუწვდომელია";

				response.Success = false;
				response.Error = errorMessage;
				response.Status = new Status { Id = (int)result.StatusCode * -1, Text = errorMessage };

				return response;
			}

			// Any other code, such as a redirect or a 502, throws here. Get and Post catch it and
			// return their blank response.
			throw new Exception($"{result.StatusCode}");
		}

		#endregion
	}
}
