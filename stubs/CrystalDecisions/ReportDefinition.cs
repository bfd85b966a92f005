// Stand-in for the report engine's report definition: the engine cannot be had here, so this
// plain library holds only the members that the report viewer calls.
using System;
using System.Collections.Generic;
using System.Linq;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// The sections of a report, in template order.
    /// </summary>
    public class ReportDefinition
    {
        public ReportDefinition()
        {
            Sections = new Sections();
        }

        public Sections Sections { get; private set; }

        /// <summary>
        /// One area for each section: Areas[i].Sections[0] is the i-th section.
        /// </summary>
        public Area[] Areas
        {
            get { return Sections.Select(s => new Area(s)).ToArray(); }
        }

        /// <summary>
        /// Every object of every section; the indexer by name throws when there is none.
        /// </summary>
        public ReportObjects ReportObjects
        {
            get
            {
                ReportObjects objects = new ReportObjects();
                foreach (Section section in Sections)
                    objects.AddRange(section.ReportObjects);
                return objects;
            }
        }
    }

    public class Area
    {
        internal Area(Section section)
        {
            Sections = new Sections { section };
        }

        public Sections Sections { get; private set; }
    }

    public class Sections : List<Section>
    {
    }

    public class Section
    {
        public Section(AreaSectionKind kind)
        {
            Kind = kind;
            ReportObjects = new ReportObjects();
        }

        public AreaSectionKind Kind { get; private set; }

        public ReportObjects ReportObjects { get; private set; }
    }

    public class ReportObjects : List<ReportObject>
    {
        public ReportObject this[string name]
        {
            get
            {
                ReportObject found = Find(o => o.Name == name);
                if (found == null)
                    throw new IndexOutOfRangeException("No report object named '" + name + "'");
                return found;
            }
        }
    }

    public class ObjectFormat
    {
        public bool EnableCanGrow { get; set; }
    }

    public abstract class ReportObject
    {
        protected ReportObject(string name)
        {
            Name = name;
            ObjectFormat = new ObjectFormat();
        }

        public abstract ReportObjectKind Kind { get; }

        public string Name { get; private set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public ObjectFormat ObjectFormat { get; private set; }
    }

    public class PictureObject : ReportObject
    {
        public PictureObject(string name)
            : base(name)
        {
        }

        public override ReportObjectKind Kind
        {
            get { return ReportObjectKind.PictureObject; }
        }
    }

    /// <summary>
    /// A subreport placed in its parent's section; its definition lives in the parent's template.
    /// </summary>
    public class SubreportObject : ReportObject
    {
        internal SubreportObject(string name, string subreportName, ReportDocument parent)
            : base(name)
        {
            SubreportName = subreportName;
            Parent = parent;
            Subreport = new ReportDocument(true);
        }

        public override ReportObjectKind Kind
        {
            get { return ReportObjectKind.SubreportObject; }
        }

        public string SubreportName { get; private set; }

        internal ReportDocument Parent { get; private set; }

        internal ReportDocument Subreport { get; private set; }

        /// <summary>
        /// Returns the parent's document of the subreport with that name, the same one each time.
        /// </summary>
        public ReportDocument OpenSubreport(string subreportName)
        {
            return Parent.ReportDefinition.ReportObjects.OfType<SubreportObject>()
                .First(s => s.SubreportName == subreportName).Subreport;
        }
    }
}
