using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Common.Tools.Utils
{
    /// <summary>
    /// Asks the geo-IP service for the user's two-letter country code and keeps a non-empty answer
    /// for the session. An unreachable service gives an empty country.
    /// </summary>
    public class GeoIpDataGetter
    {
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private string _currentCountry;

        public static GeoIpDataGetter Instance { get; } = new GeoIpDataGetter();

        public string Address { get; set; } = "http://127.0.0.1:5080/geoip";

        public string CurrentCountry
        {
            get
            {
                if (string.IsNullOrEmpty(_currentCountry))
                    _currentCountry = RequestCountry();
                return _currentCountry;
            }
        }

        private string RequestCountry()
        {
            try
            {
                return _httpClient.GetStringAsync(Address).GetAwaiter().GetResult().Trim();
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                return string.Empty;
            }
        }
    }
}
