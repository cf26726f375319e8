/*
 * Provides a catalog of timber cross-sections and looks sections up by name or by family. Each
 * public ITimberSection property of this class is one sawn or planed solid section. GetProperties
 * uses reflection to collect those properties into (name, value) pairs, then appends the
 * properties of a glulam table chosen by design code and of an LVL table. The public methods
 * filter those pairs by type and by property-name prefix. When a name is not in the catalog, the
 * section is parsed from its text by the section class itself.
 */
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.Enums;
using System.Collections.Generic;
using System.Reflection;

namespace BelveZa.Timber.Library.Services
{
    public class TimberSectionServices
    {
        /// <summary>
        /// Returns a section for a name string, or null when the name fits neither the rectangular
        /// nor the circular name pattern.
        /// </summary>
        public ITimberSection GetTimberSection(string name, DesignCode designCode)
        {
            // Only rectangular names consult the catalog, so only they depend on designCode; a
            // named catalog entry takes priority over a section built by parsing.
            if (RectangularTimberSection.SectionNameType.IsMatch(name))
            {
                // The match is on each section's own Name, not the property name, and ignores
                // letter case through ToLower on both sides. When several entries share a name,
                // Find returns the first one: this class's properties come before the glulam
                // entries, which come before the LVL entries.
                ITimberSection section = GetAllSections(designCode).Find(item => item.Name.ToLower() == name.ToLower());
                
                // A well-formed rectangular name that is not in the catalog is still resolved, by
                // parsing its text.
                if (section == null)
                {
                    section = RectangularTimberSection.GetSection(name);
                }

                return section;
            }
            else if (CircularTimberSection.SectionNameType.IsMatch(name))
            {
                // Circular sections have no catalog entries here, so they are always built from
                // the name.
                return CircularTimberSection.GetSection(name);
            }

            return null;
        }

        /// <summary>
        /// Returns every catalog entry for the design code: this class's solid sections plus the
        /// selected glulam table and the LVL table. Property values that are not ITimberSection are
        /// skipped.
        /// </summary>
        public List<ITimberSection> GetAllSections(DesignCode designCode)
        {
            var properties = this.GetProperties(designCode);

            List<ITimberSection> list = new List<ITimberSection>();
            // Property values come from freshly created table objects on each call, so glulam and
            // LVL entries are new instances each time, while solid sections are the same objects
            // for the same service instance.
            foreach (var (Name, Value) in properties)
                if (Value is ITimberSection section)
                    list.Add(section);

            return list;
        }

        /// <summary>
        /// Selects glulam sections by the prefix of the property name, not the section Name.
        /// Entries come only from the table that GetProperties chose for this design code, so a
        /// code with no glulam table gives an empty list.
        /// </summary>
        public List<ITimberSection> GetAllGlulamSections(DesignCode designCode)
        {
            var properties = this.GetProperties(designCode);

            List<ITimberSection> list = new List<ITimberSection>();
            foreach (var (Name, Value) in properties)
                if (Value is ITimberSection section && Name.StartsWith("GL"))
                    list.Add(section);

            return list;
        }

        /// <summary>
        /// Filters by the prefix "LVL" on the property name; the LVL table is appended for every
        /// design code.
        /// </summary>
        public List<ITimberSection> GetAllLvlSections(DesignCode designCode)
        {
            var properties = this.GetProperties(designCode);

            List<ITimberSection> list = new List<ITimberSection>();
            foreach (var (Name, Value) in properties)
                if (Value is ITimberSection section && Name.StartsWith("LVL"))
                    list.Add(section);

            return list;
        }

        /// <summary>
        /// Reads only this class's own properties, so the design code plays no part here. The
        /// prefix "C" takes in both the "CS" and the "CF" groups below.
        /// </summary>
        public List<ITimberSection> GetAllSolidSections()
        {
            PropertyInfo[] properties = this.GetType().GetProperties();

            List<ITimberSection> list = new List<ITimberSection>();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(this);
                
                if (value is ITimberSection section && property.Name.StartsWith("C"))
                    list.Add(section);
            }

            return list;
        }

        /// <summary>
        /// Restricts the listing to properties whose names start with "CS", the sawn group declared
        /// below.
        /// </summary>
        public List<ITimberSection> GetAllSawCutSolidSections()
        {
            PropertyInfo[] properties = this.GetType().GetProperties();

            List<ITimberSection> list = new List<ITimberSection>();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(this);
                
                if (value is ITimberSection section && property.Name.StartsWith("CS"))
                    list.Add(section);
            }

            return list;
        }

        /// <summary>
        /// Restricts the listing to properties whose names start with "CF", the planed group
        /// declared below.
        /// </summary>
        public List<ITimberSection> GetAllPlanedSolidSections()
        {
            PropertyInfo[] properties = this.GetType().GetProperties();

            List<ITimberSection> list = new List<ITimberSection>();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(this);

                if (value is ITimberSection section && property.Name.StartsWith("CF"))
                    list.Add(section);
            }

            return list;
        }

        /// <summary>
        /// Tapered sections are never looked up in a catalog: a name that fits the rectangular
        /// tapered pattern is parsed directly, and any other name gives null.
        /// </summary>
        public ITimberTaperedSection GetTimberTaperedSection(string name, DesignCode designCode)
        {
            if (RectangularTimberTaperedSection.SectionNameType.IsMatch(name))
            {
                var section = RectangularTimberTaperedSection.GetSection(name);
                return section;
            }

            return null;
        }


        #region --- [private methods] ------------------------------------------------------------

        /// <summary>
        /// Returns a list of tuples, where each tuple contains the name and value of the property.
        /// </summary>
        private List<(string Name, object Value)> GetProperties(DesignCode designCode)
        {
            // Pairs are added in a fixed order of groups: this instance's properties first, then
            // glulam, then LVL. Name lookups depend on this order when names clash.
            List<(string Name, object Value)> list = new List<(string Name, object Value)>();

            // Returns every public property of the runtime type, so properties declared in a
            // subclass are included as well.
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(this);
                list.Add((property.Name, value));
            }

            // A null design code is handled the same way as EuroCode and EuroCodeDKNA. A code that
            // matches neither branch adds no glulam entries at all.
            if (designCode == null || designCode == DesignCode.EuroCode || designCode == DesignCode.EuroCodeDKNA)
            {
                // A new table object is created on each call, and its property values are read
                // from that instance.
                var other = new GluedLaminatedTimberSectionAccTS();
                PropertyInfo[] properties2 = other.GetType().GetProperties();
                foreach (PropertyInfo property in properties2)
                {
                    object value = property.GetValue(other);
                    list.Add((property.Name, value));
                }
            }
            else if (designCode == DesignCode.EuroCodeSSNA)
            {
                // EuroCodeSSNA selects a different glulam table. Its property names are still
                // expected to start with "GL" so that GetAllGlulamSections can find them.
                var other = new GluedLaminatedTimberSectionAccLimtrahandbok();
                PropertyInfo[] properties2 = other.GetType().GetProperties();
                foreach (PropertyInfo property in properties2)
                {
                    object value = property.GetValue(other);
                    list.Add((property.Name, value));
                }
            }

            // The LVL table does not depend on the design code and is appended in every case.
            var lvl = new LvlTimberSectionAccHandbookEurope();
            PropertyInfo[] lvlProperties = lvl.GetType().GetProperties();
            foreach (PropertyInfo property in lvlProperties)
            {
                object value = property.GetValue(lvl);
                list.Add((property.Name, value));
            }

            return list;
        }

        #endregion --------------------------------------------------------------------------------
        #region --- [Timber Sections] ------------------------------------------------------------

        /// <summary>
        /// Sawn sections. Each pair of constructor arguments is the two numbers of the property
        /// name divided by 1000; for example, CS50x100 takes 0.050 and 0.100. Properties added here
        /// with a "CS" prefix are picked up by GetAllSawCutSolidSections, GetAllSolidSections and
        /// GetAllSections without any further change.
        /// </summary>
        public ITimberSection CS38x73 { get; } = new RectangularTimberSection(0.038, 0.073);
        public ITimberSection CS50x50 { get; } = new RectangularTimberSection(0.050, 0.050);
        public ITimberSection CS50x75 { get; } = new RectangularTimberSection(0.050, 0.075);
        public ITimberSection CS50x100 { get; } = new RectangularTimberSection(0.050, 0.100);
        public ITimberSection CS50x125 { get; } = new RectangularTimberSection(0.050, 0.125);
        public ITimberSection CS50x150 { get; } = new RectangularTimberSection(0.050, 0.150);
        public ITimberSection CS50x175 { get; } = new RectangularTimberSection(0.050, 0.175);
        public ITimberSection CS50x200 { get; } = new RectangularTimberSection(0.050, 0.200);
        public ITimberSection CS50x225 { get; } = new RectangularTimberSection(0.050, 0.225);
        public ITimberSection CS63x125 { get; } = new RectangularTimberSection(0.063, 0.125);
        public ITimberSection CS75x75 { get; } = new RectangularTimberSection(0.075, 0.075);
        public ITimberSection CS75x150 { get; } = new RectangularTimberSection(0.075, 0.150);
        public ITimberSection CS75x175 { get; } = new RectangularTimberSection(0.075, 0.175);
        public ITimberSection CS75x200 { get; } = new RectangularTimberSection(0.075, 0.200);
        public ITimberSection CS75x225 { get; } = new RectangularTimberSection(0.075, 0.225);
        public ITimberSection CS100x100 { get; } = new RectangularTimberSection(0.100, 0.100);
        public ITimberSection CS100x200 { get; } = new RectangularTimberSection(0.100, 0.200);
        public ITimberSection CS100x225 { get; } = new RectangularTimberSection(0.100, 0.225);
        public ITimberSection CS125x125 { get; } = new RectangularTimberSection(0.125, 0.125);
        public ITimberSection CS150x150 { get; } = new RectangularTimberSection(0.150, 0.150);
        public ITimberSection CS175x175 { get; } = new RectangularTimberSection(0.175, 0.175);
        public ITimberSection CS200x200 { get; } = new RectangularTimberSection(0.200, 0.200);

        /// <summary>
        /// Planed sections follow the same name-to-value rule; for example, CF45x95 takes 0.045 and
        /// 0.095. The "CF" prefix is what places them in GetAllPlanedSolidSections.
        /// </summary>
        public ITimberSection CF45x45 { get; } = new RectangularTimberSection(0.045, 0.045);
        public ITimberSection CF45x70 { get; } = new RectangularTimberSection(0.045, 0.070);
        public ITimberSection CF45x95 { get; } = new RectangularTimberSection(0.045, 0.095);
        public ITimberSection CF45x120 { get; } = new RectangularTimberSection(0.045, 0.120);
        public ITimberSection CF45x145 { get; } = new RectangularTimberSection(0.045, 0.145);
        public ITimberSection CF45x170 { get; } = new RectangularTimberSection(0.045, 0.170);
        public ITimberSection CF45x195 { get; } = new RectangularTimberSection(0.045, 0.195);
        public ITimberSection CF45x220 { get; } = new RectangularTimberSection(0.045, 0.220);
        public ITimberSection CF45x245 { get; } = new RectangularTimberSection(0.045, 0.245);
        public ITimberSection CF45x295 { get; } = new RectangularTimberSection(0.045, 0.295);
        public ITimberSection CF70x70 { get; } = new RectangularTimberSection(0.070, 0.070);
        public ITimberSection CF70x145 { get; } = new RectangularTimberSection(0.070, 0.145);
        public ITimberSection CF70x170 { get; } = new RectangularTimberSection(0.070, 0.170);
        public ITimberSection CF70x195 { get; } = new RectangularTimberSection(0.070, 0.195);
        public ITimberSection CF70x220 { get; } = new RectangularTimberSection(0.070, 0.220);
        public ITimberSection CF95x95 { get; } = new RectangularTimberSection(0.095, 0.095);
        public ITimberSection CF95x195 { get; } = new RectangularTimberSection(0.095, 0.195);
        public ITimberSection CF95x220 { get; } = new RectangularTimberSection(0.095, 0.220);
        public ITimberSection CF120x120 { get; } = new RectangularTimberSection(0.120, 0.120);
        public ITimberSection CF145x145 { get; } = new RectangularTimberSection(0.145, 0.145);
        public ITimberSection CF170x170 { get; } = new RectangularTimberSection(0.170, 0.170);
        public ITimberSection CF195x195 { get; } = new RectangularTimberSection(0.195, 0.195);

        #endregion --------------------------------------------------------------------------------
    }
}
