/*
 * Loads an embedded JSON list of countries, Chinese provinces and cities once, and answers lookups
 * on it. The lookups turn a place name given in either Chinese or English into the name for
 * TranslateHelper.CurrentLanguage, or back into its English key. Each name is a RegionData pair
 * built from a "Chinese|English" string. China is held apart in ChinaEntry with a province level;
 * every other country sits in OtherEntries with its cities directly under it. Any language value
 * other than "Chinese" makes the display methods return English.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class RegionData
    {
        public string Chinese { get; }

        public string English { get; }
        
        /// <summary>
        /// Splits on "|" and drops empty pieces. "A|B" gives Chinese A and English B. One piece, or
        /// more than two, puts the first piece in both, so "A|B|C" gives A and A. An empty or null
        /// string leaves both properties null, because indexing the empty list throws and the catch
        /// discards the error.
        /// </summary>
        public RegionData(string regionString)
        {
            try
            {
                var regionStringInfos = GetSplitValues(new[] {"|"}, regionString);
                if (regionStringInfos.Count == 2)
                {
                    this.Chinese = regionStringInfos[0];
                    this.English = regionStringInfos[1];
                }
                else
                {
                    this.Chinese = regionStringInfos[0];
                    this.English = regionStringInfos[0];
                }
            }
            catch (System.Exception e)
            {
                var str = e.Message;
            }
        }

        private IList<string> GetSplitValues(string[] separator, string source)
        {
            // A null or empty source gives an empty list rather than throwing.
            return string.IsNullOrEmpty(source) ? new List<string>() : source.Split(separator, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
    
    /// <summary>
    /// One Chinese province with its cities; used only inside ChinaCountryEntry.
    /// </summary>
    public class RegionEntry
    {
        public RegionData Province { get; set; }
        
        public IEnumerable<RegionData> Cities { get; set; }
    }
    
    /// <summary>
    /// A non-China country whose cities hang directly under it, with no province level.
    /// </summary>
    public class OtherCountryEntry :ICountryEntry
    {
        public RegionData Country { get; set; }
        
        public IEnumerable<RegionData> Cities { get; set; }
    }
    
    public class ChinaCountryEntry : ICountryEntry
    {
        public RegionData Country { get; set; }
        
        public IEnumerable<RegionEntry> Provinces { get; set; }
    }
    
    public class RegionHelper
    {
        /// <summary>
        /// Filled by LoadData and never cleared, so each further LoadData call appends every
        /// country again.
        /// </summary>
        static IList<OtherCountryEntry> OtherEntries = new List<OtherCountryEntry>();
        /// <summary>
        /// Stays null if LoadData fails before its last step.
        /// </summary>
        static ChinaCountryEntry ChinaEntry;

        static CountryInfo Countries;

        /// <summary>
        /// Runs once, on first use of RegionHelper, so the data is loaded before any lookup.
        /// </summary>
        static RegionHelper()
        {
            LoadData();
        }
        

        /// <summary>
        /// 获取所有国家列表
        /// </summary>
        public static IEnumerable<string> GetCountryNames()
        {
            // Other countries are sorted by English name whatever the display language, and China
            // is then put first. With countries X and Y in English order, the result is China, X,
            // Y in the current language.
            var countries = new List<string>();
            var otherCountries = OtherEntries.OrderBy(x => x.Country.English).Select(c => c.Country);
            countries = TranslateHelper.CurrentLanguage == "Chinese" ? otherCountries.Select(r => r.Chinese).ToList() : otherCountries.Select(r => r.English).ToList();
            var chinaCountryName = TranslateHelper.CurrentLanguage == "Chinese" ? ChinaEntry.Country.Chinese : ChinaEntry.Country.English;
            countries.Insert(0, chinaCountryName);

            return countries;
        }
        
        /// <summary>
        /// 获取中国所有省份列表
        /// </summary>
        public static IEnumerable<string> GetChinaProvinces()
        {
            // Provinces keep the order of the JSON file.
            var provinces = ChinaEntry.Provinces.Select(p => p.Province);

            return TranslateHelper.CurrentLanguage == "Chinese" ? provinces.Select(r => r.Chinese) : provinces.Select(r => r.English);
        }
        
        /// <summary>
        /// 根据省份获取城市列表
        /// </summary>
        public static IEnumerable<string> GetChinaCities(string provinceName)
        {
            // The province may be named in either language; an unknown name gives an empty list,
            // not null.
            var provinceInfo = ChinaEntry.Provinces.FirstOrDefault(r => string.Equals(r.Province.English, provinceName) || string.Equals(r.Province.Chinese, provinceName));
            if (provinceInfo != null)
            {
                return TranslateHelper.CurrentLanguage == "Chinese" ? provinceInfo.Cities.Select(r => r.Chinese).ToList() : provinceInfo.Cities.Select(r => r.English).ToList();
            }
            
            return new List<string>();
        }
        
        /// <summary>
        /// 获取所有国家城市列表
        /// </summary>
        public static IEnumerable<string> GetOtherCountryCities(string countryName)
        {
            var countryInfo = OtherEntries.FirstOrDefault(c => string.Equals(c.Country.English, countryName) || string.Equals(c.Country.Chinese, countryName));
            
            if (countryInfo != null)
            { 
                // Cities are sorted by their name in the display language, unlike the China lists,
                // which keep file order.
                return TranslateHelper.CurrentLanguage == "Chinese" ? countryInfo.Cities.OrderBy(x => x.Chinese).Select(r => r.Chinese).ToList() : countryInfo.Cities.OrderBy(x => x.English).Select(r => r.English).ToList();
            }

            return new List<string>();
        }

        /// <summary>
        /// 获取国家名称
        /// </summary>
        public static string GetCountryName(string countryName)
        {
            var name = string.Empty;
            // China is recognised by these two literal names rather than by searching ChinaEntry.
            if (countryName == "中国" || countryName == "China")
            {
                name = TranslateHelper.CurrentLanguage == "Chinese" ? ChinaEntry.Country.Chinese : ChinaEntry.Country.English;
            }
            else
            {
                // An unknown name leaves the result empty.
                var countryInfo = OtherEntries.FirstOrDefault(c => string.Equals(c.Country.English, countryName) || string.Equals(c.Country.Chinese, countryName));
                if (countryInfo != null)
                {
                    name = TranslateHelper.CurrentLanguage == "Chinese" ? countryInfo.Country.Chinese : countryInfo.Country.English;
                }
            }

            return name;
        }

        /// <summary>
        /// 获取中国省名称
        /// </summary>
        public static string GetChinaProvinceName(string provinceName)
        {
            var chinaProvince = ChinaEntry.Provinces.FirstOrDefault(r => string.Equals(r.Province.English, provinceName) || string.Equals(r.Province.Chinese, provinceName));
            if (chinaProvince == null) return string.Empty;
            
            return TranslateHelper.CurrentLanguage == "Chinese" ? chinaProvince.Province.Chinese : chinaProvince.Province.English;
        }

        /// <summary>
        /// 获取中国城市名称
        /// </summary>
        public static string GetChinaCityName(string provinceName,string cityName)
        {
            string name = string.Empty;
            // An unknown province or an unknown city both give an empty string.
            var chinaProvince = ChinaEntry.Provinces.FirstOrDefault(r => string.Equals(r.Province.English, provinceName) || string.Equals(r.Province.Chinese, provinceName));
            if (chinaProvince != null)
            {
                var chinaCity = chinaProvince.Cities.FirstOrDefault(r => string.Equals(r.English, cityName) || string.Equals(r.Chinese, cityName));
                if (chinaCity == null) return string.Empty;
                name = TranslateHelper.CurrentLanguage == "Chinese" ? chinaCity.Chinese : chinaCity.English;
            }

            return name;
        }
        
        /// <summary>
        /// 获取其它国家城市名称
        /// </summary>
        public static string GetOtherCountryCityName(string countryName,string cityName)
        {
            string name = string.Empty;
            // Same two-step lookup as GetChinaCityName, at country level.
            var country = OtherEntries.FirstOrDefault(r => string.Equals(r.Country.English, countryName) || string.Equals(r.Country.Chinese, countryName));
            if (country != null)
            {
                var countryCity = country.Cities.FirstOrDefault(r => string.Equals(r.English, cityName) || string.Equals(r.Chinese, cityName));
                if (countryCity == null) return string.Empty;
                name = TranslateHelper.CurrentLanguage == "Chinese" ? countryCity.Chinese : countryCity.English;
            }

            return name;
        }

        /// <summary>
        /// 获取国家Key
        /// </summary>
        public static string GetCountryKey(string country)
        {
            // The key is the English name. In English mode the input is taken to be the key
            // already and is returned unchanged and unchecked. Otherwise a name in either language
            // maps to English, and an unknown one maps to an empty string.
            if (TranslateHelper.CurrentLanguage == "English") return country;

            if (country == "中国" || country == "China")
            {
                return ChinaEntry.Country.English;  
            }
            else
            {
                var countryInfo = OtherEntries.FirstOrDefault(r => string.Equals(r.Country.English, country) || string.Equals(r.Country.Chinese, country));
                return countryInfo != null ? countryInfo.Country.English : string.Empty;
            }
        }

        /// <summary>
        /// 获取中国省份Key
        /// </summary>
        public static string GetChinaProvinceKey(string provinceName)
        {
            if (TranslateHelper.CurrentLanguage == "English") return provinceName;

            // Matches the Chinese name only, since outside English mode the input is expected to
            // be a Chinese display name. An English name here gives an empty string.
            var chinaProvince = ChinaEntry.Provinces.FirstOrDefault(r => string.Equals(r.Province.Chinese, provinceName));
            return chinaProvince != null ? chinaProvince.Province.English : string.Empty;
        }

        /// <summary>
        /// 获取中国城市Key
        /// </summary>
        public static string GetChinaCityKey(string provinceName,string cityName)
        {
            if (TranslateHelper.CurrentLanguage == "English") return cityName;

            // Province and city are both matched by their Chinese names; if either is not found
            // the result is an empty string.
            var chinaProvince = ChinaEntry.Provinces.FirstOrDefault(r => string.Equals(r.Province.Chinese, provinceName));
            if (chinaProvince != null)
            {
                var chinaCity = chinaProvince.Cities.FirstOrDefault(r => string.Equals(r.Chinese, cityName));
                return chinaCity != null ? chinaCity.English : string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// 加载区域
        /// </summary>
        public static void LoadData()
        {
            try
            {
                // ReadFile returns an empty string when the resource is missing. That case, a
                // malformed file and any other failure are swallowed by the catch below.
                var countryInfo = ReadFile();
                Countries = JsonConvert.DeserializeObject<CountryInfo>(countryInfo);

                foreach (var x in Countries.OtherCoutries)
                {
                    // Cities stays a deferred query, so each enumeration builds fresh RegionData
                    // objects from the deserialized strings.
                    var entry = new OtherCountryEntry()
                    {
                        Country = new RegionData(x.Country),
                        Cities = x.Cities.Select(c => new RegionData(c))
                    };
                    
                    OtherEntries.Add(entry);
                }

                // Provinces and their Cities are deferred the same way. ChinaEntry is assigned
                // only after OtherEntries is filled, so a failure while reading
                // Countries.ChineseInfo leaves the other countries loaded and ChinaEntry unset.
                var entryChina = new ChinaCountryEntry()
                {
                    Country = new RegionData(Countries.ChineseInfo.Country),
                    Provinces = Countries.ChineseInfo.Provinces.Select(x => new RegionEntry()
                    {
                        Province = new RegionData(x.Province),
                        Cities = x.Cities.Select(u => new RegionData(u))
                    })
                };
                    
                ChinaEntry = entryChina;
            }
            catch (System.Exception e)
            {
                var str = e.Message;
            }
        }
        
        private static string ReadFile()
        {
            var assembly = typeof(RegionHelper).GetTypeInfo().Assembly;
            var assemblyName = assembly.GetName().Name;
            // The resource name is the assembly name followed by ".Common.Regions.Region.json".
            // The file must therefore be embedded under that path in the same assembly as
            // RegionHelper.
            var fileName = assemblyName + ".Common.Regions.Region.json";
            var jsonStr = new StringBuilder();
            using (var stream = assembly.GetManifestResourceStream(fileName))
            {
                if (stream == null)
                {
                    return jsonStr.ToString();
                }

                var reader = new StreamReader(stream);
                string line;
                line = reader.ReadToEnd();
                jsonStr.Append(line);
            }

            return jsonStr.ToString();
        }
        
        /// <summary>
        /// Expects "country|province|city" with exactly three parts, each in either language; other
        /// strings come back unchanged. For China all three parts are translated. For other
        /// countries the province part is dropped, giving "country|city". An unrecognised country
        /// falls into the second branch with empty names, so "X|Y|Z" becomes "|".
        /// </summary>
        public static string GetResionDisplayName(string region)
        {
            if (!string.IsNullOrEmpty(region) && region.Contains("|"))
            {
                var regionValues = region.Split(new[] { "|" }, System.StringSplitOptions.None);
                if (regionValues.Length == 3)
                {
                    var country = RegionHelper.GetCountryName(regionValues[0]);
                    // The translated name must be exactly "中国" or "China" to take the China
                    // branch, so the China names in the JSON have to match these strings.
                    if (country == "中国" || country == "China")
                    {
                        var provinceName = RegionHelper.GetChinaProvinceName(regionValues[1]);
                        var cityName = RegionHelper.GetChinaCityName(regionValues[1], regionValues[2]);
                        region = country + "|" + provinceName + "|" + cityName;
                    }
                    else
                    {
                        var cityName = RegionHelper.GetOtherCountryCityName(regionValues[0], regionValues[2]);
                        region = country + "|" + cityName;
                    }
                }
            }

            return region;
        }
    }
}
