/*
 * Maps the JSON returned by a refresh-token request onto properties named by the JsonProperty
 * attributes.
 */
using Newtonsoft.Json;
namespace Ixvatec.Helpers
{
    public class AccessTokenUpdateResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty("scope")]
        public string Scope { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
