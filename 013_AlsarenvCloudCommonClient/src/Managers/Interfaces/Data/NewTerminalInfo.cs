namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// Immutable details for registering a new terminal. Every value is fixed by the constructor.
    /// </summary>
    public class NewTerminalInfo
    {
        /// <summary>
        /// 终端名称
        /// </summary>
        public string TerminalName { get; }

        /// <summary>
        /// 终端密码
        /// </summary>
        public string TerminalPassword { get; }

        /// <summary>
        /// 终端型号
        /// </summary>
        public string TerminalModel { get; }

        /// <summary>
        /// 国家名称
        /// </summary>
        public string CountryName { get; }

        /// <summary>
        /// 省份名称
        /// </summary>
        public string ProvinceName { get; }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string CityName { get; }

        /// <summary>
        /// 终端描述
        /// </summary>
        public string TermianlDescription { get; }

        /// <summary>
        /// 机构ID
        /// </summary>
        public string OrganizationId { get; }

        /// <summary>
        /// 机构名称
        /// </summary>
        public string OrganizationName { get; }

        /// <summary>
        /// 机构描述
        /// </summary>
        public string OrganizationDescription { get; }

        /// <summary>
        /// 是否支持直播
        /// </summary>
        public bool SupportLive { get; }

        /// <summary>
        /// 是否是推荐海报终端
        /// </summary>
        public bool IsRecommendedPoster { get; }

        /// <summary>
        /// 新建终端的信息对象
        /// </summary>
        /// <param name="terminalName">终端名称</param>
        /// <param name="terminalPassword">终端密码</param>
        /// <param name="terminalModel">终端型号</param>
        /// <param name="countryName">国家名</param>
        /// <param name="provinceName">省份名</param>
        /// <param name="cityName">城市名</param>
        /// <param name="terminalDescription">终端描述</param>
        /// <param name="organizationId">机构Id</param>
        /// <param name="organizationName">机构名</param>
        /// <param name="organizationDescription">机构描述</param>
        /// <param name="supportLive">支持直播</param>
        /// <param name="isRecommendedPoster">是否是推荐海报终端</param>
        public NewTerminalInfo(string terminalName, string terminalPassword, string terminalModel, string countryName, string provinceName, string cityName, string terminalDescription, string organizationId, string organizationName, string organizationDescription, bool supportLive, bool isRecommendedPoster)
        {
            // Ten string arguments come in a row, so a swapped pair still compiles. The order is
            // terminal name, password, model, country, province, city, terminal description,
            // organization id, organization name and organization description. Nothing is
            // validated, and nulls and empty strings are stored as given.
            this.TerminalName = terminalName;
            this.TerminalPassword = terminalPassword;
            this.TerminalModel = terminalModel;
            this.CountryName = countryName;
            this.ProvinceName = provinceName;
            this.CityName = cityName;
            // The parameter terminalDescription is stored in the property spelled
            // TermianlDescription.
            this.TermianlDescription = terminalDescription;
            this.OrganizationId = organizationId;
            this.OrganizationName = organizationName;
            this.OrganizationDescription = organizationDescription;
            this.SupportLive = supportLive;
            this.IsRecommendedPoster = isRecommendedPoster;
        }
    }
}
