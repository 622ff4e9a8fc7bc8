using Newtonsoft.Json;
using Aura.Models.Enums;
using Aura.Models.Limits;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace Aura.Models.Entities.Project
{
    /// <summary>
    /// Правила слоёв (<see cref="Layup"/>) вложенных моделей.
    /// </summary>
    public class LayupRule
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Идентификатор связанной детали.
        /// </summary>
        public Guid PartId { get; }

        /// <summary>
        /// Индекс применения слоя (от 0 до размера <see cref="Project.Layup.Layers"/> минус 1).
        /// </summary>
        public int LayerIndex { get; }

        /// <summary>
        /// Начальная высота (в миллиметрах) применения слоя (ровно равной <see cref="StartHeightMM"/> слои не не применяются).
        /// </summary>
        public double StartHeightMM { get; }

        /// <summary>
        /// Конечная высота (в миллиметрах) применения слоя (ровно равной <see cref="EndHeightMM"/> слои не не применяются).
        /// </summary>
        public double EndHeightMM { get; }

        /// <summary>
        /// Приоритет.
        /// </summary>
        public int Priority { get; }

        /// <summary>
        /// Величина перекрытия.
        /// </summary>
        public int Inset0Count { get; }

        /// <summary>
        /// Количество всетомых контуров.
        /// </summary>
        public int InsetXPCount { get; }

        /// <summary>
        /// Флаг, указывающий, нужно ли вставлять армирующие нити в люстомых контурах.
        /// </summary>
        public bool GenerateFiberPerimeters { get; }

        /// <summary>
        /// Количество внешних контуров, заполняемых непрерывной нитью.
        /// </summary>
        public int InsetFOuterCount { get; }

        /// <summary>
        /// Количество внутренних всетомых контуров, заполняемых непрерывной нитью.
        /// </summary>
        public int InsetFInnerCount { get; }

        /// <summary>
        /// Количество внешних всетомых контуров, заполняемых непрерывной нитью и армирующими нитями.
        /// </summary>
        public int InsetXPOuterWithFiberCount { get; }

        /// <summary>
        /// Количество внутренних всетомых контуров, заполняемых непрерывной нитью и армирующими нитями.
        /// </summary>
        public int InsetXPInnerWithFiberCount { get; }

        /// <summary>
        /// Флаг, указывающий, нужно ли вставлять армирующие нити в заполнении.
        /// </summary>
        public bool GenerateFiberInfill { get; }

        /// <summary>
        /// Тип заполнения армирующей нитью.
        /// </summary>
        public FiberInfillType InfillFType { get; }

        /// <summary>
        /// Процент заполнения ромбовидного фиброармирования.
        /// </summary>
        public int InfillFRhombicFillDensity { get; }

        /// <summary>
        /// Угол первых ребер ромбоидного фиброармирования.
        /// </summary>
        public int InfillFRhombicFirstRibAngle { get; }

        /// <summary>
        /// Угол вторых ребер ромбоидного фиброармирования.
        /// </summary>
        public int InfillFRhombicSecondRibAngle { get; }

        /// <summary>
        /// Процент заполнения анизогридного фиброармирования.
        /// </summary>
        public int InfillFAnisogridFillDensity { get; }

        /// <summary>
        /// Угол окружностей анизогридного фиброармирования.
        /// </summary>
        public int InfillFAnisogridFillAngle { get; }

        /// <summary>
        /// Угол ребер анизогридного фиброармирования.
        /// </summary>
        public int InfillFAnisogridRibsAngle { get; }

        /// <summary>
        /// Процент заполнения изогридного фиброармирования.
        /// </summary>
        public int InfillFIsogridFillDensity { get; }

        /// <summary>
        /// Угол окружностей изогридного фиброармирования.
        /// </summary>
        public int InfillFIsogridFillAngle { get; }

        /// <summary>
        /// Процент заполнения тетрагридного фиброармирования.
        /// </summary>
        public int InfillFTetragridFillDensity { get; }

        /// <summary>
        /// Угол окружностей тетрагридного фиброармирования.
        /// </summary>
        public int InfillFTetragridFillAngle { get; }

        /// <summary>
        /// Угол ребер тетрагридного фиброармирования.
        /// </summary>
        public int InfillFTetragridRibsAngle { get; }

        /// <summary>
        /// Угол боковых ребер тетрагридного фиброармирования.
        /// </summary>
        public int InfillFTetragridSideAngle { get; }

        /// <summary>
        /// Углы сплошного фиброармирования.
        /// </summary>
        public string InfillFSolidAngleList { get; }

        /// <summary>
        /// Процент заполнения профилированного пластиком прерывистого заполнения.
        /// </summary>
        public int InfillPCellularFillDensity { get; }

        /// <summary>
        /// Тип профилированного пластиком прерывистого заполнения.
        /// </summary>
        public InfillType InfillPCellularFillType { get; }

        /// <summary>
        /// Угол заполнения профилированного пластиком прерывистого заполнения.
        /// </summary>
        public double InfillPCellularFillAngle { get; }

        /// <summary>
        /// Смещение угла заполнения профилированного пластиком прерывистого заполнения при каждом новом слое.
        /// </summary>
        public double InfillPCellularFillAngleStep { get; }

        /// <summary>
        /// This overload fills only identity, part, layer index, height range and priority. Every
        /// perimeter and infill setting keeps its type default: 0 for counts, densities and angles,
        /// false for both fiber flags, the zero member for the enums, and null for
        /// InfillFSolidAngleList. Any code that builds a rule through it has to accept those values
        /// or replace them.
        /// </summary>
        private LayupRule(
            Guid id,
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority)
        {
            // The constructor does not check that the height range is ordered or that LayerIndex
            // is inside the layer list. A rule with StartHeightMM greater than EndHeightMM, or
            // with a negative index, is stored exactly as given.
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            StartHeightMM = startHeightMM;
            EndHeightMM = endHeightMM;
            Priority = priority;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        [JsonConstructor]
        public LayupRule(
            Guid id,
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority,
            int inset0Count,
            int insetXPCount,
            bool generateFiberPerimeters,
            int insetFOuterCount,
            int insetFInnerCount,
            int insetXPOuterWithFiberCount,
            int insetXPInnerWithFiberCount,
            bool generateFiberInfill,
            FiberInfillType infillFType,
            int infillFRhombicFillDensity,
            int infillFRhombicFirstRibAngle,
            int infillFRhombicSecondRibAngle,
            int infillFAnisogridFillDensity,
            int infillFAnisogridFillAngle,
            int infillFAnisogridRibsAngle,
            int infillFIsogridFillDensity,
            int infillFIsogridFillAngle,
            int infillFTetragridFillDensity,
            int infillFTetragridFillAngle,
            int infillFTetragridRibsAngle,
            int infillFTetragridSideAngle,
            string infillFSolidAngleList,
            int infillPCellularFillDensity,
            InfillType infillPCellularFillType,
            double infillPCellularFillAngle,
            double infillPCellularFillAngleStep)
        {
            // All properties are get-only, so Newtonsoft.Json can fill them only through the
            // parameters of this constructor. It matches each JSON property to a parameter by
            // name, ignoring case. If a parameter is renamed, the saved value for it is no longer
            // read and that setting comes back as its type default.
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            // The bounds are copied without checks. The property comments say a layer exactly at
            // either height is not covered, so the range is open at both ends. For example, a
            // range of 10.0 to 20.0 covers 15.0 but not 10.0 or 20.0.
            StartHeightMM = startHeightMM;
            EndHeightMM = endHeightMM;
            Priority = priority;
            // The counts and angles are taken as they are and are not clamped to LayupRuleLimits.
            // A deserialized rule can therefore carry values outside the limits that Create uses
            // for its defaults.
            Inset0Count = inset0Count;
            InsetXPCount = insetXPCount;
            GenerateFiberPerimeters = generateFiberPerimeters;
            InsetFOuterCount = insetFOuterCount;
            InsetFInnerCount = insetFInnerCount;
            InsetXPOuterWithFiberCount = insetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = insetXPInnerWithFiberCount;
            GenerateFiberInfill = generateFiberInfill;
            InfillFType = infillFType;
            InfillFRhombicFillDensity = infillFRhombicFillDensity;
            InfillFRhombicFirstRibAngle = infillFRhombicFirstRibAngle;
            InfillFRhombicSecondRibAngle = infillFRhombicSecondRibAngle;
            InfillFAnisogridFillDensity = infillFAnisogridFillDensity;
            InfillFAnisogridFillAngle = infillFAnisogridFillAngle;
            InfillFAnisogridRibsAngle = infillFAnisogridRibsAngle;
            InfillFIsogridFillDensity = infillFIsogridFillDensity;
            InfillFIsogridFillAngle = infillFIsogridFillAngle;
            InfillFTetragridFillDensity = infillFTetragridFillDensity;
            InfillFTetragridFillAngle = infillFTetragridFillAngle;
            InfillFTetragridRibsAngle = infillFTetragridRibsAngle;
            InfillFTetragridSideAngle = infillFTetragridSideAngle;
            // The angle list is kept as a raw string with no parsing and no null check.
            InfillFSolidAngleList = infillFSolidAngleList;
            InfillPCellularFillDensity = infillPCellularFillDensity;
            InfillPCellularFillType = infillPCellularFillType;
            InfillPCellularFillAngle = infillPCellularFillAngle;
            InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
        }

        /// <summary>
        /// Создает слой.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static LayupRule Create(
            Guid partId,
            int layerIndex,
            double startHeightMM,
            double endHeightMM,
            int priority)
        {
            // A new limits object is created on every call, and only its DefaultValue members are
            // read. A new rule starts with the same settings that the limits class defines as
            // defaults.
            var rules = new LayupRuleLimits();

            // The arguments are positional, and many neighbouring parameters share the type int.
            // If two of them are swapped, the code still compiles but the defaults end up in the
            // wrong settings. Keep this list in the same order as the constructor parameters. The
            // new rule always gets a fresh Id, so two calls with the same arguments give two
            // separate rules.
            return new LayupRule(
                Guid.NewGuid(),
                partId,
                layerIndex,
                startHeightMM,
                endHeightMM,
                priority,
                rules.Inset0Count.DefaultValue,
                rules.InsetXPCount.DefaultValue,
                rules.GenerateFiberPerimeters.DefaultValue,
                rules.InsetFOuterCount.DefaultValue,
                rules.InsetFInnerCount.DefaultValue,
                rules.InsetXPOuterWithFiberCount.DefaultValue,
                rules.InsetXPInnerWithFiberCount.DefaultValue,
                rules.GenerateFiberInfill.DefaultValue,
                rules.InfillFType.DefaultValue,
                rules.InfillFRhombicFillDensity.DefaultValue,
                rules.InfillFRhombicFirstRibAngle.DefaultValue,
                rules.InfillFRhombicSecondRibAngle.DefaultValue,
                rules.InfillFAnisogridFillDensity.DefaultValue,
                rules.InfillFAnisogridFillAngle.DefaultValue,
                rules.InfillFAnisogridRibsAngle.DefaultValue,
                rules.InfillFIsogridFillDensity.DefaultValue,
                rules.InfillFIsogridFillAngle.DefaultValue,
                rules.InfillFTetragridFillDensity.DefaultValue,
                rules.InfillFTetragridFillAngle.DefaultValue,
                rules.InfillFTetragridRibsAngle.DefaultValue,
                rules.InfillFTetragridSideAngle.DefaultValue,
                rules.InfillFSolidAngleList.DefaultValue,
                rules.InfillPCellularFillDensity.DefaultValue,
                rules.InfillPCellularFillType.DefaultValue,
                rules.InfillPCellularFillAngle.DefaultValue,
                rules.InfillPCellularFillAngleStep.DefaultValue);
        }
    }
}
