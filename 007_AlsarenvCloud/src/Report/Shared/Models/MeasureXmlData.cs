/*
 * Builds, once per process, a flat table of measurement records from XML resources embedded in the
 * assembly, and offers equality comparers that group those records. The static constructor loads
 * the base types, rewrites their nested items in a fixed order of passes, indexes units and
 * English translations, and then expands every measure mode. Each mode expands through FromMode,
 * FromItem, FromOutPut and FromMethod, and each stage copies the record it receives and fills in
 * more fields. The end result is one record per mode, folder item, valid output, method and unit
 * sharing the output's base unit, stored in XmlDatas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    ///     量測項目 XML 資料
    /// </summary>
    public class MeasureXmlData
    {
        /// <summary>
        /// Treats two records as equal when mode, type description and translated output
        /// description all match; the hash uses the same three fields, so equal records always hash
        /// alike.
        /// </summary>
        public class CommonMeasureComparer : IEqualityComparer<MeasureXmlData>
        {
            private static CommonMeasureComparer _instance;

            private CommonMeasureComparer() { }

            /// <summary>
            /// Single shared instance, created on first access; the private constructor keeps
            /// callers from making others.
            /// </summary>
            public static IEqualityComparer<MeasureXmlData> Instance
                => _instance ?? (_instance = new CommonMeasureComparer());


            public bool Equals(MeasureXmlData x, MeasureXmlData y)
            {
                if (x == null) return y == null;
                if (y == null) return false;
                if (ReferenceEquals(x, y)) return true;

                return Equals(x.ModeDescription, y.ModeDescription) && Equals(x.TypeDescription, y.TypeDescription) &&
                       Equals(x.OutputDescriptionValue, y.OutputDescriptionValue);
            }

            public int GetHashCode(MeasureXmlData obj)
            {
                // Folds each field in with multiply-by-397 and XOR; a null field contributes 0,
                // matching Equals, where two nulls count as equal.
                var hashCode = obj.ModeDescription?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ (obj.TypeDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (obj.OutputDescriptionValue?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Same as the common comparer, but keys on the translated item description instead of the
        /// type description.
        /// </summary>
        public class OtherMeasureComparer : IEqualityComparer<MeasureXmlData>
        {
            private static OtherMeasureComparer _instance;

            private OtherMeasureComparer() { }

            public static IEqualityComparer<MeasureXmlData> Instance
                => _instance ?? (_instance = new OtherMeasureComparer());


            public bool Equals(MeasureXmlData x, MeasureXmlData y)
            {
                if (x == null) return y == null;
                if (y == null) return false;
                if (ReferenceEquals(x, y)) return true;

                return Equals(x.ModeDescription, y.ModeDescription) && Equals(x.ItemDescription, y.ItemDescription) &&
                       Equals(x.OutputDescriptionValue, y.OutputDescriptionValue);
            }

            public int GetHashCode(MeasureXmlData obj)
            {
                var hashCode = obj.ModeDescription?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ (obj.ItemDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (obj.OutputDescriptionValue?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Groups records by mode, base type id and every Has* flag, so records whose XML was
        /// shaped the same way compare equal even when their ids and texts differ.
        /// </summary>
        public class TypicalComparer : IEqualityComparer<MeasureXmlData>
        {
            private static TypicalComparer _instance;

            private TypicalComparer() { }

            public static TypicalComparer Instance
                => _instance ?? (_instance = new TypicalComparer());

            public bool Equals(MeasureXmlData x, MeasureXmlData y)
            {
                if (x == null) return y == null;
                if (y == null) return false;
                if (ReferenceEquals(x, y)) return true;

                return Equals(x.ModeDescription, y.ModeDescription) && Equals(x.TypeId, y.TypeId) &&
                       Equals(x.HasItemBriefAnnotation, y.HasItemBriefAnnotation) &&
                       Equals(x.HasItemDescription, y.HasItemDescription) &&
                       Equals(x.HasItemGaEdd, y.HasItemGaEdd) &&
                       Equals(x.HasOutputBriefAnnotation, y.HasOutputBriefAnnotation) &&
                       Equals(x.HasOutputDescription, y.HasOutputDescription) &&
                       Equals(x.HasPrefix, y.HasPrefix) &&
                       Equals(x.HasPrimaryOutput, y.HasPrimaryOutput) &&
                       Equals(x.HasTypeGaEdd, y.HasTypeGaEdd);
            }

            /// <summary>
            /// Mixes in the same ten values Equals compares; the bool hashes keep records that
            /// differ only in one flag apart in most cases.
            /// </summary>
            public int GetHashCode(MeasureXmlData obj)
            {
                var hashCode = obj.ModeDescription?.GetHashCode() ?? 0;
                hashCode = (hashCode * 397) ^ (obj.TypeId?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ obj.HasItemBriefAnnotation.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasItemDescription.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasItemGaEdd.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasOutputBriefAnnotation.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasOutputDescription.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasPrefix.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasPrimaryOutput.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.HasTypeGaEdd.GetHashCode();
                return hashCode;
            }
        }

        #region Class \ Static \ Static Constructor

        /// <summary>
        /// Translation table taken from the English LocaleItem entries; when a key repeats, its
        /// first value wins.
        /// </summary>
        private static readonly Dictionary<string, string> Translator;

        /// <summary>
        /// Base type elements from MeasureBaseTypes.xml, looked up by the BaseType attribute of
        /// items; the static constructor rewrites their contents in place.
        /// </summary>
        private static readonly Dictionary<string, XElement> Types;

        /// <summary>
        /// Unit entries grouped by their BaseUnit element; FromMethod emits one record for each
        /// unit in a group.
        /// </summary>
        private static readonly ILookup<string, XElement> UnitExGroups;

        /// <summary>
        /// Unit entries keyed by their Unit element; an entry named "None" must exist, because its
        /// description is overwritten below.
        /// </summary>
        private static readonly Dictionary<string, XElement> UnitExs;

        /// <summary>
        /// Any exception here, such as a missing resource or an unknown key, fails type
        /// initialisation and makes every later use of the class throw.
        /// </summary>
        static MeasureXmlData()
        {
            var doc = GetDocument("MeasureBaseTypes.xml");
            Types = doc.Element("BaseTypes")?.Elements("Item").ToIdDictionary() ?? new Dictionary<string, XElement>();

            // Collects every Item nested inside any base type before any renaming, so both passes
            // below visit the same elements even after some of them become MethodItem or OutPut.
            var typeItems = Types.Values.Descendants("Item")
                                 .ToList();
            // The order matters: pass 0 copies units from base type outputs, then top-level type
            // items that are methods become MethodItem, and only then does pass 1 flatten the
            // remaining items into outputs.
            typeItems.ForEach(x => PreprocessTypeDescendantItem(x, 0));
            Types.Values.ToList().ForEach(x => PreprocessType(x, x));
            typeItems.ForEach(x => PreprocessTypeDescendantItem(x, 1));

            UnitExs = GetDocument("MeasureUnits.xml").Elements("MeasureUnits")
                                                     .Elements("UnitExtension.UnitEx")
                                                     .ToDictionary(x => x.GetElementValue("Unit"));
            var none = Alsaren.IUS.Common.Utilities.TranslateHelper.Translate("NoUnit");
            // The "None" unit gets its display text from the shared translate helper instead of
            // from the units file.
            UnitExs["None"].SetElementValue("Description", none);

            UnitExGroups = UnitExs.Values.ToLookup(x => x.GetElementValue("BaseUnit"));

            Translator = GetDocument("English.xml")
                .Descendants("LocaleItem")
                .GroupBy(x => x.GetAttributeValue("key"), x => x.Value)
                .ToDictionary(x => x.Key, x => x.First());

            // Category data is keyed by mode id; FromMode needs an entry for every mode in
            // MeasureItems.xml except "Undefined", which is skipped here.
            var categoryModes = GetModes("MeasureItemCategory.xml").ToIdDictionary();
            XmlDatas = GetModes("MeasureItems.xml")
                .Where(x => x.GetAttributeValue("Id") != "Undefined")
                .SelectMany(x => FromMode(x, categoryModes))
                .ToArray();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only used to start a fresh record in FromMode.
        /// </summary>
        private MeasureXmlData() { }
        /// <summary>
        /// Copies every property, so each expansion stage can derive a new record and leave the
        /// shared template it received untouched.
        /// </summary>
        public MeasureXmlData(MeasureXmlData source)
        {
            BaseUnitId = source.BaseUnitId;
            CategoryDescription = source.CategoryDescription;
            CategoryId = source.CategoryId;
            DefaultMethodId = source.DefaultMethodId;
            DefaultMethodDescription = source.DefaultMethodDescription;
            DefaultOutputDescriptionKey = source.DefaultOutputDescriptionKey;
            DefaultOutputDescriptionValue = source.DefaultOutputDescriptionValue;
            DefaultOutputId = source.DefaultOutputId;
            DefaultUnitDescription = source.DefaultUnitDescription;
            DefaultUnitId = source.DefaultUnitId;
            HasItemBriefAnnotation = source.HasItemBriefAnnotation;
            HasItemDescription = source.HasItemDescription;
            HasItemGaEdd = source.HasItemGaEdd;
            HasOutputBriefAnnotation = source.HasOutputBriefAnnotation;
            HasOutputDescription = source.HasOutputDescription;
            HasPrefix = source.HasPrefix;
            HasPrimaryOutput = source.HasPrimaryOutput;
            HasTypeGaEdd = source.HasTypeGaEdd;
            ItemDescription = source.ItemDescription;
            ItemId = source.ItemId;
            MethodId = source.MethodId;
            MethodDescription = source.MethodDescription;
            ModeDescription = source.ModeDescription;
            ModeId = source.ModeId;
            OutputDescriptionKey = source.OutputDescriptionKey;
            OutputDescriptionValue = source.OutputDescriptionValue;
            OutputId = source.OutputId;
            TypeDescription = source.TypeDescription;
            TypeId = source.TypeId;
            UnitDescription = source.UnitDescription;
            UnitId = source.UnitId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Base unit of the default unit, used to pick the group of units a record is expanded
        /// over.
        /// </summary>
        public string BaseUnitId { get; set; }

        public string CategoryDescription { get; set; }

        public string CategoryId { get; set; }

        public string DefaultMethodDescription { get; set; }


        public string DefaultMethodId { get; set; }

        /// <summary>
        /// Description key of the item's primary output; FromOutPut compares each output's key with
        /// it.
        /// </summary>
        public string DefaultOutputDescriptionKey { get; set; }

        public string DefaultOutputDescriptionValue { get; set; }

        public string DefaultOutputId { get; set; }

        public string DefaultUnitDescription { get; set; }
        public string DefaultUnitId { get; set; }

        public bool HasItemBriefAnnotation { get; set; }

        public bool HasItemDescription { get; set; }

        public bool HasItemGaEdd { get; set; }

        public bool HasOutputBriefAnnotation { get; set; }

        public bool HasOutputDescription { get; set; }

        public bool HasPrefix { get; set; }
        public bool HasPrimaryOutput { get; set; }

        public bool HasTypeGaEdd { get; set; }

        public string ItemDescription { get; set; }

        public string ItemId { get; set; }
        public string MethodDescription { get; set; }
        public string MethodId { get; set; }

        public string ModeDescription { get; set; }

        public string ModeId { get; set; }

        /// <summary>
        /// Prefix plus description of this output, swapped for the output id when it matches the
        /// primary output's key and the primary output was found.
        /// </summary>
        public string OutputDescriptionKey { get; set; }

        public string OutputDescriptionValue { get; set; }

        public string OutputId { get; set; }

        public string TypeDescription { get; set; }

        public string TypeId { get; set; }

        public string UnitDescription { get; set; }

        public string UnitId { get; set; }

        /// <summary>
        /// Filled once in the static constructor and never changed afterwards.
        /// </summary>
        public static MeasureXmlData[] XmlDatas { get; }

        #endregion

        #region Methods (Static)

        /// <summary>
        /// Builds a bare output element with only an Id, used for the GA and EDD outputs added to
        /// items that have a GAEDD processor.
        /// </summary>
        private static XElement CreateOutput(string id) => new XElement("OutPut", new XAttribute("Id", id));

        /// <summary>
        /// Expands one folder item into records for each of its valid outputs. It merges outputs
        /// from the base type, the synthetic GA/EDD pair and the item itself, picks a primary
        /// output, and resolves descriptions, units, prefix and methods before handing each output
        /// to FromOutPut.
        /// </summary>
        private static MeasureXmlData[] FromItem(XElement item, MeasureXmlData template, Dictionary<string, XElement> categoryItems)
        {
            template = new MeasureXmlData(template)
            {
                HasItemGaEdd = HasGaEdd(item),
                ItemId = item.GetAttributeValue("Id"),
                TypeId = item.GetAttributeValue("BaseType")
            };
            // The item id must exist in the category file for this mode, or the lookup throws.
            template.CategoryId = categoryItems[template.ItemId].GetAttributeValue("Categories");

            // Categories is a semicolon list; each part is translated and joined with "/", so
            // "Common;Other" becomes the two translations separated by a slash.
            var localizedCategories = template.CategoryId.SplitSemicolon()
                                              .Select(TryTranslate);

            template.CategoryDescription = string.Join("/", localizedCategories);

            var itemDescription = item.GetAttributeValue("Description");
            // Without a Description attribute the item id is used as the text, and
            // HasItemDescription stays false.
            if (itemDescription == null) itemDescription = template.ItemId;
            else template.HasItemDescription = true;
            if (item.GetAttributeValue("BriefAnnotation") != null) template.HasItemBriefAnnotation = true;
            template.ItemDescription = TryTranslate(itemDescription);

            // The item's BaseType must name a loaded base type.
            var type = Types[template.TypeId];
            var typeDescription = type.GetAttributeValue("Description") ?? template.TypeId;
            template.TypeDescription = TryTranslate(typeDescription);
            template.HasTypeGaEdd = HasGaEdd(type);

            var additionOlds = (template.HasItemGaEdd || template.HasTypeGaEdd)
                ? new[] { CreateOutput("GA"), CreateOutput("EDD") }
                : Enumerable.Empty<XElement>();
            var itemOuts = item.Descendants("OutPut").ToArray();
            var typeOuts = type.Descendants("OutPut");

            // Ids where every item-level OutPut is disabled or a placeholder are barred, which
            // also hides a valid type-level output with the same id. The set is built from the
            // item outputs before the Common filter below.
            var blackList = itemOuts.GroupBy(x => x.GetAttributeValue("Id"))
                                    .Where(x => !x.Any(OutputIsValid))
                                    .Select(x => x.Key);
            blackList = new HashSet<string>(blackList);

            IEnumerable<XElement> notOutputs;
            // Only when the raw Categories text is exactly "Common" are outputs under calculators
            // other than the one with Id "Calculator" dropped, for both item and type.
            if (template.CategoryId == "Common")
            {
                notOutputs = item.Descendants("Calculator")
                                 .Where(x => x.GetAttributeValue("Id") != "Calculator")
                                 .Descendants("OutPut");
                itemOuts = itemOuts.Except(notOutputs)
                                   .ToArray();

                notOutputs = type.Descendants("Calculator")
                                 .Where(x => x.GetAttributeValue("Id") != "Calculator")
                                 .Descendants("OutPut");
                typeOuts = typeOuts.Except(notOutputs);
            }

            // Order is type outputs, then GA/EDD, then item outputs; after grouping by id the
            // first valid element wins, so a type output shadows an item output of the same id.
            var olds = typeOuts.Concat(additionOlds).Concat(itemOuts);

            var outputs = olds.Where(OutputIsValid)
                              .GroupBy(x => x.GetAttributeValue("Id"))
                              .Where(x => !blackList.Contains(x.Key))
                              .Select(x => x.First())
                              .ToArray();

            // An explicit PrimaryOutput sets HasPrimaryOutput; otherwise the first id in the item
            // calculator's Outputs list is used, then the type calculator's.
            string defaultOutputId = item.Element("Calculator")?.GetAttributeValue("PrimaryOutput");
            if (defaultOutputId == null)
            {
                defaultOutputId = item.Element("Calculator")?.GetAttributeValue("Outputs")?.SplitSemicolon()[0]
                                  ?? type.Element("Calculator")?.GetAttributeValue("Outputs")
                                         ?.SplitSemicolon()[0];
            }
            else template.HasPrimaryOutput = true;

            XElement primaryOutput = outputs.FirstOrDefault(x => x.GetAttributeValue("Id") == defaultOutputId);

            var primaryIsValid = primaryOutput != null;
            // If the chosen id is not among the valid outputs, the first output stands in and
            // primaryIsValid stays false, which turns off the key swap in FromOutPut.
            if (!primaryIsValid) primaryOutput = outputs.FirstOrDefault();
            template.DefaultOutputId = primaryOutput?.GetAttributeValue("Id");

            // Item children come first, so an item's description or unit for an id overrides the
            // type's; in each lookup only the first value per id is kept.
            var names = item.Elements("Item")
                .Concat(itemOuts)
                .Concat(type.Elements("Item"))
                .ToArray();

            // ReSharper disable PossibleMultipleEnumeration
            var outputDescriptions = names.Where(x => x.GetAttributeValue("Description") != null)
                .ToLookup(x => x.GetAttributeValue("Id"), x => x.GetAttributeValue("Description"))
                .ToDictionary(x => x.Key, x => x.FirstOrDefault());
            // With no outputs DefaultOutputId is null; the empty string keeps the lookup from
            // receiving a null key.
            outputDescriptions.TryGetValue(template.DefaultOutputId ?? "", out var defaultOutputDescription);
            template.DefaultOutputDescriptionKey = defaultOutputDescription ?? primaryOutput?.GetAttributeValue("Description") ?? template.DefaultOutputId;
            template.DefaultOutputDescriptionValue = TryTranslate(template.DefaultOutputDescriptionKey);

            // Units of "None" are left out so they do not hide a real unit from a later element
            // with the same id.
            var outputUnits = names.Where(x => x.GetAttributeValue("Unit") != null && x.GetAttributeValue("Unit") != "None")
                .ToLookup(x => x.GetAttributeValue("Id"), x => x.GetAttributeValue("Unit"))
                .ToDictionary(x => x.Key, x => x.FirstOrDefault());
            // ReSharper restore PossibleMultipleEnumeration

            var itemPrefix = item.GetAttributeValue("Prefix") + " ";
            // A missing prefix becomes " " and trims to "", while "Max" becomes "Max " so it joins
            // cleanly in front of an output description.
            itemPrefix = itemPrefix.TrimStart();
            if (itemPrefix != "") template.HasPrefix = true;

            // Method ids come from the item, else the type, else one empty method, so every output
            // still yields records.
            var methods = item.GetAttributeValue("AvailableMethods")?.SplitSemicolon()
                          ?? type.GetAttributeValue("AvailableMethods")?.SplitSemicolon()
                          ?? new[] { "" };

            template.DefaultMethodId = item.GetAttributeValue("WorkingMethod") ?? type.GetAttributeValue("WorkingMethod");

            // A working method that is missing or not in the list falls back to the first listed
            // method, for example "A" from "A;B".
            if (!methods.Contains(template.DefaultMethodId)) template.DefaultMethodId = methods.First();
            template.DefaultMethodDescription = TryTranslate(template.DefaultMethodId);


            // ReSharper disable PossibleMultipleEnumeration
            return outputs.SelectMany(x => FromOutPut(x, template, outputDescriptions, outputUnits, itemPrefix, methods, primaryIsValid))
                          .ToArray();
            // ReSharper restore PossibleMultipleEnumeration
        }

        /// <summary>
        /// An output counts as valid unless IsEnabled equals "False" or Placeholder equals "True",
        /// compared without case; a missing attribute does not make it invalid.
        /// </summary>
        private static bool OutputIsValid(XElement output)
        {
            var isEnabled = output.GetAttributeValue("IsEnabled");
            var placeholder = output.GetAttributeValue("Placeholder");
            return !string.Equals(isEnabled, bool.FalseString, StringComparison.CurrentCultureIgnoreCase) &&
                   !string.Equals(placeholder, bool.TrueString, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Emits one record per unit that shares the template's base unit, so two methods over a
        /// group of three units give six records for one output.
        /// </summary>
        private static MeasureXmlData[] FromMethod(string method, MeasureXmlData template)
        {
            template = new MeasureXmlData(template)
            {
                MethodId = method,
                MethodDescription = TryTranslate(method)
            };

            // The lookup yields an empty sequence for an unknown base unit, and such an output
            // then produces no records.
            return UnitExGroups[template.BaseUnitId]
                   .Select(x => new MeasureXmlData(template)
                   {
                       UnitId = x.GetElementValue("Unit"),
                       UnitDescription = x.GetElementValue("Description"),
                   })
                   .ToArray();
        }

        /// <summary>
        /// Starts a record with the mode id and its translation, then expands every item that sits
        /// directly in a Folder of the mode.
        /// </summary>
        private static MeasureXmlData[] FromMode(XElement mode, Dictionary<string, XElement> categoryModes)
        {
            var modeId = mode.GetAttributeValue("Id");
            var template = new MeasureXmlData()
            {
                ModeId = modeId,
                ModeDescription = TryTranslate(modeId)
            };
            // Maps item ids to their category entries for this mode; FromItem reads each item's
            // Categories attribute from it.
            var categoryItems = categoryModes[modeId].Elements("Item")
                                                     .ToDictionary(x => x.GetAttributeValue("Id"));

            return mode.Elements("Folder")
                       .Elements("Item")
                       .SelectMany(x => FromItem(x, template, categoryItems))
                       .ToArray();
        }

        /// <summary>
        /// Fills in the output's id, description key, translated text and default unit, then
        /// expands the record over every method.
        /// </summary>
        private static MeasureXmlData[] FromOutPut(XElement output, MeasureXmlData template,
                                                   Dictionary<string, string> outputDescriptions, Dictionary<string, string> outputUnits,
                                                   string itemPrefix, string[] methods, bool primaryIsValid)
        {
            template = new MeasureXmlData(template)
            {
                OutputId = output.GetAttributeValue("Id")
            };

            // ReSharper disable PossibleMultipleEnumeration
            if (output.GetAttributeValue("WasItem") == null &&
                output.Ancestors("Item").All(x => x.GetAttributeValue("Id") != template.OutputId))
                itemPrefix = null;

            outputDescriptions.TryGetValue(template.OutputId ?? "", out var outputDescription);
            // A description from the item and type children wins; otherwise the output's own
            // attribute is used and sets HasOutputDescription, and the id is the last fallback.
            if (outputDescription == null)
            {
                outputDescription = output.GetAttributeValue("Description");
                if (outputDescription == null) outputDescription = template.OutputId;
                else template.HasOutputDescription = true;
            }

            if (output.GetAttributeValue("BriefAnnotation") != null) template.HasOutputBriefAnnotation = true;

            template.OutputDescriptionKey = itemPrefix + outputDescription;
            template.OutputDescriptionValue = TryTranslate(template.OutputDescriptionKey);

            // The translated text is taken before this swap, so only the key becomes the output id
            // while the shown value stays the description.
            if (primaryIsValid && template.OutputDescriptionKey == template.DefaultOutputDescriptionKey)
                template.OutputDescriptionKey = template.OutputId;

            outputUnits.TryGetValue(template.OutputId ?? "", out var outputUnit);
            // The unit must be a key of UnitExs; its BaseUnit decides which unit group FromMethod
            // walks.
            template.DefaultUnitId = outputUnit ?? output.GetAttributeUnitValue();
            XElement defaultUnitEx = UnitExs[template.DefaultUnitId];
            template.DefaultUnitDescription = defaultUnitEx.GetElementValue("Description");
            template.BaseUnitId = defaultUnitEx.GetElementValue("BaseUnit");
            

            // ReSharper restore PossibleMultipleEnumeration
            return methods.SelectMany(x => FromMethod(x, template))
                          .ToArray();
        }

        /// <summary>
        /// Reads an XML file embedded under the ReportTemplateDesigner.Resources prefix in this
        /// assembly.
        /// </summary>
        private static XDocument GetDocument(string path)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var s = assembly.GetManifestResourceStream("ReportTemplateDesigner.Resources." + path);
            return XDocument.Load(s);
        }

        /// <summary>
        /// Yields the MeasureMode elements directly under the Application root.
        /// </summary>
        private static IEnumerable<XElement> GetModes(string path) => GetDocument(path).Elements("Application")
                                                                                       .Elements("MeasureMode");

        /// <summary>
        /// True when a Calculator directly under the element holds a Processor with Id "GAEDD".
        /// </summary>
        private static bool HasGaEdd(XElement element) => element.Elements("Calculator")
                                                                 .Elements("Processor")
                                                                 .Select(x => x.GetAttributeValue("Id"))
                                                                 .Any(x => x == "GAEDD");

        /// <summary>
        /// Renames to MethodItem each direct child Item whose id is listed in the type's
        /// AvailableMethods, so later passes treat it as a method, not as an output source.
        /// </summary>
        private static void PreprocessType(XElement typeItem, XElement type)
        {
            var availableMethods = type.GetAttributeValue("AvailableMethods")?.SplitSemicolon() ??
                                   Enumerable.Empty<string>();
            typeItem.Elements("Item")
                    .Where(x => availableMethods.Contains(x.GetAttributeValue("Id")))
                    .ToList()
                    .ForEach(x => x.Name = "MethodItem");
        }

        /// <summary>
        /// Round 0 fills in units; round 1 renames method items and turns the remaining items into
        /// outputs. Every nested item must name a BaseType present in Types.
        /// </summary>
        private static void PreprocessTypeDescendantItem(XElement typeDescendantItem, int round)
        {
            var type = Types[typeDescendantItem.GetAttributeValue("BaseType")];
            var typeOutputs = type.Elements("Calculator").Elements("OutPut").ToArray();
            switch (round)
            {
                case 0:
                    {
                        // Maps each type-level output id to its unit; duplicate output ids in one
                        // type make ToDictionary throw.
                        var unitIds = typeOutputs.ToDictionary(x => x.GetAttributeValue("Id"), x => x.GetAttributeUnitValue());
                        // Only outputs whose unit reads "None" inherit the type's unit for the
                        // same id; ids the type lacks are left as they are.
                        typeDescendantItem.Elements("Calculator")
                                          .Elements("OutPut")
                                          .Where(x => x.GetAttributeUnitValue() == "None")
                                          .ToList()
                                          .ForEach(x => SetUnit(x, unitIds));
                        break;
                    }
                case 1:
                    {
                        PreprocessType(typeDescendantItem, type);
                        // Items renamed to MethodItem, here or by the type pass, keep their shape
                        // and skip the flattening below.
                        if (typeDescendantItem.Name == "MethodItem") return;

                        // The item inherits the unit, IsEnabled and Placeholder of the first
                        // output in its type's calculator, if there is one.
                        var first = typeOutputs.FirstOrDefault();
                        var defaultUnit = first?.GetAttributeUnitValue();
                        if (defaultUnit != null) typeDescendantItem.SetAttributeValue("Unit", defaultUnit);

                        var isEnabled = first?.GetAttributeValue("IsEnabled");
                        if (isEnabled != null) typeDescendantItem.SetAttributeValue("IsEnabled", isEnabled);

                        var placeholder = first?.GetAttributeValue("Placeholder");
                        if (placeholder != null) typeDescendantItem.SetAttributeValue("Placeholder", placeholder);

                        var description = typeDescendantItem.GetAttributeValue("Description");
                        if (description != null)
                        {
                            // An item with its own description becomes an output marked WasItem,
                            // which later keeps the item prefix on it.
                            typeDescendantItem.SetAttributeValue("WasItem", 1);
                            typeDescendantItem.Name = "OutPut";
                        }

                        var outs = typeDescendantItem.Descendants("OutPut")
                                       .Where(OutputIsValid)
                                       .ToArray();

                        // With exactly one valid inner output, the item is renamed to OutPut and
                        // that inner output takes the item's id and description; a null
                        // description removes that attribute.
                        if (outs.Length == 1)
                        {
                            typeDescendantItem.Name = "OutPut";
                            var id = typeDescendantItem.GetAttributeValue("Id");
                            outs[0].SetAttributeValue("Id", id);
                            outs[0].SetAttributeValue("Description", description);
                        }

                        break;
                    }
            }
        }

        private static void SetUnit(XElement output, Dictionary<string, string> unitIds)
        {
            // Ids that the type does not define keep their current unit.
            if (unitIds.TryGetValue(output.GetAttributeValue("Id"), out var unit)) output.SetAttributeValue("Unit", unit);
        }

        /// <summary>
        /// Looks up "Measure." + key and returns the key itself when no translation exists, so
        /// "Length" maps to the value for "Measure.Length" or stays "Length".
        /// </summary>
        public static string TryTranslate(string key) => Translator.TryGetValue("Measure." + key, out var value) ? value : key;

        #endregion
    }
}
