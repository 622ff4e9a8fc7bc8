using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Settings
{
    /// <summary>
    /// Tracks generation progress as a tick count against MaxTicks and holds the consumption lists
    /// produced by a job.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GenerationData
    {
        private int m_percentProgress;
        private int m_tick;
        private int m_maxTicks;
        private List<MaterialData> m_plasticConsumption;
        private List<MaterialPFData> m_compositeConsumption;

        /// <summary>
        /// Print's percent progress
        /// </summary>
        public int PercentProgress
        {
            get => m_percentProgress;
            private set
            {
                // Equal values return early, so PercentProgressChanged fires only on a real change
                // of percentage.
                if (m_percentProgress == value)
                    return;
                m_percentProgress = value;
                // Handlers receive null event args; they must read PercentProgress from the
                // sender.
                PercentProgressChanged?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Fired when the percent progress changes
        /// </summary>
        public event EventHandler PercentProgressChanged;

        /// <summary>
        /// 3D printing generation's tick.
        /// </summary>
        public int Tick
        {
            get => m_tick;
            private set => m_tick = value;
        }

        /// <summary>
        /// Increment tick for 3D printing generation
        /// </summary>
        public void IncrementTick()
        {
            // The increment itself is atomic, but the read of Tick and the percent update that
            // follow are not, so concurrent callers may compute from a later tick.
            Interlocked.Increment(ref m_tick);
            // Integer division truncates: with MaxTicks 3, ticks 1, 2, 3 give 33, 66, 100.
            // MaxTicks of zero throws DivideByZeroException.
            var p = Tick * 100 / MaxTicks;
            // Clamps to 100 when ticks run past MaxTicks, e.g. 5 ticks of 4 would give 125.
            if (p > 100)
                p = 100;
            if (p != PercentProgress)
                PercentProgress = p;
        }

        /// <summary>
        /// Reset tick to 0
        /// </summary>
        public void ResetTick()
        {
            // Only the tick is cleared; PercentProgress keeps its last value and raises no event
            // until the next increment changes it.
            Tick = 0;
        }

        /// <summary>
        /// Max ticks set for a generation
        /// </summary>
        public int MaxTicks
        {
            // Must stay above zero, because IncrementTick divides by it.
            get => m_maxTicks;
            set => m_maxTicks = value;
        }

        /// <summary>
        /// List of used plastic materials representing the material consumption path
        /// </summary>
        public List<MaterialData> PlasticConsumption
        {
            // Null until assigned; the constructor does not create the list.
            get => m_plasticConsumption;
            set => m_plasticConsumption = value;
        }

        /// <summary>
        /// List of used pf materials (plastic and fiber) representing the material consumption path
        /// </summary>
        public List<MaterialPFData> CompositeConsumption
        {
            get => m_compositeConsumption;
            set => m_compositeConsumption = value;
        }

        /// <summary>
        /// MaxTicks starts at 1 so IncrementTick never divides by zero on a fresh instance.
        /// </summary>
        public GenerationData()
        {
            Tick = 0;
            MaxTicks = 1;
        }
    }

    /// <summary>
    /// MaterialData struct is used in plastic consumption list
    /// </summary>
    [ExcludeFromCodeCoverage]
    public struct MaterialData
    {
        /// <summary>
        /// Value type: records read from a List are copies, so setting a property on one does not
        /// change the list entry.
        /// </summary>
        private string m_name;
        private string m_plasticType;
        private int m_extruderIndex;
        private double m_length;
        private double m_mass;
        private double m_cost;

        /// <summary>
        /// Material's name
        /// </summary>
        public string Name
        {
            get => m_name;
            set => m_name = value;
        }

        /// <summary>
        /// Plastic type of the material
        /// </summary>
        public string PlasticType
        {
            get => m_plasticType;
            set => m_plasticType = value;
        }

        /// <summary>
        /// Extruder's index
        /// </summary>
        public int ExtruderIndex
        {
            get => m_extruderIndex;
            set => m_extruderIndex = value;
        }

        /// <summary>
        /// Material's length
        /// </summary>
        public double Length
        {
            get => m_length;
            set => m_length = value;
        }

        /// <summary>
        /// Material's mass
        /// </summary>
        public double Mass
        {
            get => m_mass;
            set => m_mass = value;
        }

        /// <summary>
        /// Material's cost
        /// </summary>
        public double Cost
        {
            get => m_cost;
            set => m_cost = value;
        }
    }

    /// <summary>
    /// MaterialPFData struct is used in composite consumption list
    /// </summary>
    [ExcludeFromCodeCoverage]
    public struct MaterialPFData
    {
        /// <summary>
        /// Value type holding a plastic record (P suffix) and a fibre record (F suffix) for one
        /// extruder.
        /// </summary>
        private int m_extruderIndex;
        private string m_nameP;
        private string m_plasticType;
        private double m_lengthP;
        private double m_massP;
        private double m_costP;
        private string m_nameF;
        private string m_fiberType;
        private double m_lengthF;
        private double m_massF;
        private double m_costF;

        /// <summary>
        /// Material's extruder index
        /// This field is useful to identify the extruder and hence the nozzle diameter
        /// </summary>
        public int ExtruderIndex
        {
            get => m_extruderIndex;
            set => m_extruderIndex = value;
        }

        /// <summary>
        /// Object's name the current plastic material will be used
        /// </summary>
        public string NameP
        {
            get => m_nameP;
            set => m_nameP = value;
        }

        /// <summary>
        /// Plastic material's type
        /// </summary>
        public string PlasticType
        {
            get => m_plasticType;
            set => m_plasticType = value;
        }

        /// <summary>
        /// Material's length
        /// </summary>
        public double LengthP
        {
            get => m_lengthP;
            set => m_lengthP = value;
        }

        /// <summary>
        /// Material's mass
        /// </summary>
        public double MassP
        {
            get => m_massP;
            set => m_massP = value;
        }

        /// <summary>
        /// Material's cost
        /// </summary>
        public double CostP
        {
            get => m_costP;
            set => m_costP = value;
        }

        /// <summary>
        /// Fiber's name used in the current job
        /// </summary>
        public string NameF
        {
            get => m_nameF;
            set => m_nameF = value;
        }

        /// <summary>
        /// Fiber's type used in the current job
        /// </summary>
        public string FiberType
        {
            get => m_fiberType;
            set => m_fiberType = value;
        }

        /// <summary>
        /// Fiber's length
        /// </summary>
        public double LengthF
        {
            get => m_lengthF;
            set => m_lengthF = value;
        }

        /// <summary>
        /// Fiber's mass
        /// </summary>
        public double MassF
        {
            get => m_massF;
            set => m_massF = value;
        }

        /// <summary>
        /// Fiber's cost
        /// </summary>
        public double CostF
        {
            get => m_costF;
            set => m_costF = value;
        }
    }
}
