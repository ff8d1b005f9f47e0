/*
 * Immutable bundle of every value supplied when creating a new terminal: its name, password,
 * model, location, description, organization details and two feature flags for live support and
 * recommended posters.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class NewTerminalInfo
    {
        public string TerminalName { get; }

        public string TerminalPassword { get; }

        public string TerminalModel { get; }

        public string CountryName { get; }

        public string ProvinceName { get; }

        public string CityName { get; }

        public string TermianlDescription { get; }

        public string OrganizationId { get; }

        public string OrganizationName { get; }

        public string OrganizationDescription { get; }

        public bool SupportLive { get; }

        public bool IsRecommendedPoster { get; }

        /// <summary>
        /// Takes every value positionally and stores each one unchanged with no checks, so null
        /// strings pass through. The description parameter lands in TermianlDescription. Country,
        /// province and city are adjacent strings, so swapping them still compiles.
        /// </summary>
        public NewTerminalInfo(string terminalName, string terminalPassword, string terminalModel, string countryName, string provinceName, string cityName
            , string terminalDescription, string organizationId, string organizationName, string organizationDescription, bool supportLive, bool isRecommendedPoster)
        {
            TerminalName = terminalName;
            TerminalPassword = terminalPassword;
            TerminalModel = terminalModel;
            CountryName = countryName;
            ProvinceName = provinceName;
            CityName = cityName;
            TermianlDescription = terminalDescription;
            OrganizationId = organizationId;
            OrganizationName = organizationName;
            OrganizationDescription = organizationDescription;
            SupportLive = supportLive;
            IsRecommendedPoster = isRecommendedPoster;
        }
    }
}
