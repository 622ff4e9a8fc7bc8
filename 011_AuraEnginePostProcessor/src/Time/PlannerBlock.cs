namespace Aura.Engine.PostProcessor.Time
{
    /// <summary>
    /// One motion segment for print-time estimation. Speeds are in mm/min, so time in minutes is
    /// distance over speed, e.g. 60 mm at 3000 mm/min = 0.02 min.
    /// </summary>
    public class PlannerBlock
    {
        /// <summary>
        /// Номинальная скорость данного блока
        /// </summary>
        public double NominalSpeed { get; set; } // mm/min
        /// <summary>
        /// Скорость входа
        /// </summary>
        public double EntrySpeed { get; set; } // mm/min
        /// <summary>
        /// Максимально возможная скорость входа
        /// </summary>
        public double MaxEntrySpeed { get; set; } // mm/min
        /// <summary>
        /// Дистанция пути в мм
        /// </summary>
        public double Millimeters { get; set; } // mm
        /// <summary>
        /// Время прохода блока
        /// </summary>
        public double BlockTime { get; set; } // min
        /// <summary>
        /// Ускорение в мм/мин^2
        /// </summary>
        public double Acceleration { get; set; } // mm/min^2
        /// <summary>
        /// Признак необходимости пересчета данного блока
        /// </summary>
        public bool NeedRecalculate { get; set; }
        /// <summary>
        /// Признак что длины блока достаточно для разгона до номинальной скорости
        /// </summary>
        public bool IsBlockEnoughLegthToNominal { get; set; }
        /// <summary>
        /// Стартовал ли блок с Exit = 0
        /// </summary>
        public bool IsStartFromHalt { get; set; }
        /// <summary>
        /// Busy flag. 
        /// Блок переменный всегда имеет флаг false, т. к. может быть изменен.
        /// </summary>
        public bool IsBusy { get; set; }
    }
}
