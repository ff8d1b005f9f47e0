/*
 * Builds a two-level table of layout viewports from the embedded Layouts.ini resource when the
 * singleton is first created. The "Layout" section names the layout kinds. Each kind's own section
 * names its layouts. Every other section becomes a LayoutViewPort, filed under the kind given by
 * its first item. Sections are handled in file order, so kinds and layouts must be declared before
 * the viewport sections that use them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    internal class LayoutInitialize
    {
        private static LayoutInitialize _layoutInitialize;

        /// <summary>
        /// Lazily created on first access, so Load runs once, when Instance is first read.
        /// </summary>
        public static LayoutInitialize Instance => _layoutInitialize ?? (_layoutInitialize = new LayoutInitialize());

        /// <summary>
        /// Maps layout kind to layout name to viewports; a null value means nothing has been
        /// registered at that level yet.
        /// </summary>
        private readonly IDictionary<string, Dictionary<string, List<LayoutViewPort>>> _layouts =
            new Dictionary<string, Dictionary<string, List<LayoutViewPort>>>();

        private LayoutInitialize()
        {
            Load();
        }

        public List<LayoutViewPort> GetViewPorts(string layoutSection, string layout)
        {
            // Throws KeyNotFoundException for an unknown kind or layout, and returns null for a
            // layout that has no viewport section.
            return _layouts[layoutSection][layout];
        }

        private void Load()
        {
            string layoutConfigName = GetType().Assembly.GetName().Name + ".Common.Layout.Layouts.ini";

            using (Stream stream = GetType().Assembly.GetManifestResourceStream(layoutConfigName))
            {
                if (stream == null)
                {
                    // A missing resource leaves _layouts empty, so every later GetViewPorts call
                    // throws.
                    return;
                }

                using (StreamReader reader = new StreamReader(stream))
                {
                    IEnumerable<ConfigSection> collection = new ConfigManager().GetSections(reader.ReadToEnd());
                    // An exception stops the remaining sections, but entries added before it are
                    // kept; it is logged rather than rethrown.
                    try
                    {
                        CreateLayoutSections(collection);
                    }
                    catch(Exception ex)
                    {
                        Logger.WriteLineError($"Load layouts.ini failed:{ex}");
                    }
                    
                }
            }
        }

        private void CreateLayoutSections(IEnumerable<ConfigSection> sections)
        {
            foreach (var section in sections)
            {
                //添加：和<Layout>对应的布局类型
                if (section.Name == "Layout")
                {
                    foreach (var pair in section.Items)
                    {
                        // Dictionary.Add throws on a duplicate kind name.
                        _layouts.Add(pair.Value, null);
                    }
                    continue;
                }
                //布局种类
                if (_layouts.Keys.Contains(section.Name))
                {
                    var layouts = _layouts[section.Name];
                    // The first section for a kind uses item values as layout names, while any
                    // later section for the same kind uses item keys.
                    if (layouts == null)
                    {
                        layouts = new Dictionary<string, List<LayoutViewPort>>();
                        foreach (var pair in section.Items)
                        {
                            layouts.Add(pair.Value, null);
                        }
                        _layouts[section.Name] = layouts;
                    }
                    else
                    {
                        foreach (var pair in section.Items)
                        {
                            layouts.Add(pair.Key, null);
                        }
                    }
                }
                else
                {
                    // Sections whose name is not a declared kind are treated as viewport
                    // definitions.
                    CreateLayoutViewPorts(section);
                }
            }
        }

        private void CreateLayoutViewPorts(ConfigSection section)
        {
            if (section.Items.Any())
            {
                LayoutViewPort viewPort = new LayoutViewPort(section);
                var pair = section.Items.First();
                // Sections whose first item is not PatientId are ignored.
                if(pair.Key == "PatientId")
                {
                    var layout = pair.Value;
                    // For example, a section "Two" starting with PatientId=A appends its viewport
                    // to _layouts["A"]["Two"]. This needs kind A and its layout Two to be
                    // registered first.
                    if (_layouts[layout][section.Name] == null)
                    {
                        List<LayoutViewPort> viewPorts = new List<LayoutViewPort>();
                        viewPorts.Add(viewPort);
                        _layouts[layout][section.Name] = viewPorts;
                    }
                    else
                    {
                        _layouts[layout][section.Name].Add(viewPort);
                    }
                }
            }
        }
    }
}
