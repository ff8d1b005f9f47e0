/*
 * Builds a lookup of view-port layouts from an INI file embedded in the assembly, loaded once when
 * the lazily created single instance is first used. Parsed sections become a two-level dictionary:
 * layout section name, then layout name, then a list of LayoutViewPort entries. A section named
 * Layout declares the layout sections, each of those lists its layouts, and every other section
 * describes one view port attached by its PatientId value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Configuration;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;


namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure
{
    class LayoutInitialize
    {
        private static LayoutInitialize _layoutInitialize;

        public static LayoutInitialize Instance
        {
            get
            {
                if (_layoutInitialize == null)
                {
                    _layoutInitialize = new LayoutInitialize();
                }

                return _layoutInitialize;
            }
        }
        /// <summary>
        /// Outer values stay null until their layout section is read, and inner values stay null
        /// until a view-port section for that layout is read.
        /// </summary>
        private readonly IDictionary<String, Dictionary<String, List<LayoutViewPort>>> _layouts = new Dictionary<string, Dictionary<string, List<LayoutViewPort>>>();

        private LayoutInitialize()
        {
            Load();
        }
 

        /// <summary>
        /// Indexes directly, so an unknown section or layout throws KeyNotFoundException, and a
        /// declared layout without view-port sections returns null.
        /// </summary>
        public List<LayoutViewPort> GetViewPorts(String layoutSection, String layout)
        {
            return _layouts[layoutSection][layout];
        }

        private void Load()
        {
            var name = GetType().Assembly.GetName().Name;
            // The resource name is the assembly name plus the embedded file path; if no such
            // resource exists the dictionary stays empty.
            var fileName = name + ".Common.Layout.Layouts.ini";
            using (var stream = GetType().Assembly.GetManifestResourceStream(fileName))
            {
                if (stream == null) return;

                using (var streamReader = new StreamReader(stream))
                {
                    var configManager = new ConfigManager();
                    var sections = configManager.GetSections(streamReader.ReadToEnd());
                    // A failure is logged and stops loading at that point; entries added before it
                    // are kept.
                    try
                    {
                        CreateLayoutSections(sections);
                    }
                    catch (Exception e)
                    {
                        Alsaren.IUS.Common.Log.Logger.WriteLineError($"Load layouts.ini failed:{e}");
                    }
                }
            }

        }

        /// <summary>
        /// Sections are handled in file order, so the Layout section must come before the layout
        /// sections, and those before their view ports. Dictionary.Add throws on a repeated name,
        /// which ends loading through the catch in Load.
        /// </summary>
        private void CreateLayoutSections(IEnumerable<ConfigSection> sections)
        {
            foreach (var configSection in sections)
            {
                if (configSection.Name == "Layout")
                {
                    foreach (var keyValuePair in configSection.Items)
                    {
                        _layouts.Add(keyValuePair.Value, null);
                    }
                }
                else if (_layouts.Keys.Contains(configSection.Name))
                {
                    var sectionDictionary = _layouts[configSection.Name];
                    // The first time a layout section is seen its item values become layout names;
                    // if the same section appears again, its item keys are added instead.
                    if (sectionDictionary == null)
                    {
                        sectionDictionary = new Dictionary<string, List<LayoutViewPort>>();
                        foreach (var keyValuePair in configSection.Items)
                        {
                            sectionDictionary.Add(keyValuePair.Value, null);
                        }
                        _layouts[configSection.Name] = sectionDictionary;

                    }
                    else
                    {
                        foreach (var keyValuePair in configSection.Items)
                        {
                            sectionDictionary.Add(keyValuePair.Key, null);
                        }
                    }
                }
                else
                {
                    CreateLayoutViewPorts(configSection);
                }

            }
        }

        private void CreateLayoutViewPorts(ConfigSection section)
        {
            if (section.Items.Any())
            {
                var viewPort = new LayoutViewPort(section);
                var keyValuePair = section.Items.First();
                // Only sections whose first item is PatientId are stored; its value picks the
                // layout section and the section's own name picks the layout, which must already
                // be declared there or the lookup throws.
                if (keyValuePair.Key == nameof(LayoutViewPort.PatientId))
                {
                    var layoutKey = keyValuePair.Value;
                    if (_layouts[layoutKey][section.Name] == null)
                    {
                        var list = new List<LayoutViewPort>();
                        list.Add(viewPort);
                        _layouts[layoutKey][section.Name] = list;
                    }
                    else
                    {
                        _layouts[layoutKey][section.Name].Add(viewPort);
                    }




                }
            }

        }


    }
}
