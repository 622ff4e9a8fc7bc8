using g3;
using Newtonsoft.Json;
using Aura.Models.Enums;
using Aura.Models.Limits;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace Aura.Models.Entities.Project
{
    /// <summary>
    /// Наложенная на модель маска.
    /// </summary>
    public class MaskPart
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Идентификатор родительской детали.
        /// </summary>
        public Guid PartId { get; }

        /// <summary>
        /// Индекс применения слоя (от 0 до размера <see cref="Project.Layup.Layers"/> минус 1).
        /// </summary>
        public int LayerIndex { get; }

        /// <summary>
        /// Приоритет.
        /// </summary>
        public int Priority { get; }

        /// <summary>
        /// Имя 3D-модели маски.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Тип 3D-модели маски.
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Модель 3D-модели маски, кодированная в Base64 строку. Используется при сериализации, для последующей передачи.
        /// </summary>
        [JsonIgnore]
        public string Model { get; set; }

        /// <summary>
        /// 3D представление маски. В случае простых фигур - примитивы, 
        /// в случае сложных моделей - треугольные сетки, аннотированные параметрами допустимых значений.
        /// </summary>
        [NotMapped, JsonIgnore]
        public IMesh Mesh { get; set; }

        /// <summary>
        /// Тип маски.
        /// </summary>
        public MaskType MaskType { get; }

        /// <summary>
        /// Количество слоёв, отведённых под сплошное заполнение вместо заполнения <see cref="InfillPCellularFillType"/>.
        /// <para>Начиная снизу создаёт <see cref="InfillSBottomTopLayerCount"/> сплошных слоёв,
        /// затем заполнение, затем снова <see cref="InfillSBottomTopLayerCount"/> сплошных слоёв.</para>
        /// <para>Равное 0 значение будет означать, что заполнение не будет.</para>
        /// </summary>
        public int InfillSBottomTopLayerCount { get; }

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
        /// This overload sets the model data and the mesh but leaves MaskType,
        /// InfillSBottomTopLayerCount and every perimeter and infill setting at their type
        /// defaults. That means 0 or false, the zero enum member, and null for
        /// InfillFSolidAngleList. The mesh is optional, and when it is left out it stays null.
        /// </summary>
        private MaskPart(
            Guid id,
            Guid partId,
            int layerIndex,
            int priority,
            string name,
            string type,
            string model,
            IMesh mesh = null)
        {
            // No argument is validated here. A null name, type or model is stored as it is.
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            Priority = priority;
            Name = name;
            Type = type;
            // Model and Mesh are the only members with public setters. They can be replaced after
            // construction, while everything else is fixed once the object is built.
            Model = model;
            // Mesh is both NotMapped and JsonIgnore, so it is never persisted or serialized with
            // the mask. Whoever uses the mask has to rebuild or attach it.
            Mesh = mesh;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        [JsonConstructor]
        public MaskPart(
            Guid id,
            Guid partId,
            int layerIndex,
            int priority,
            string name,
            string type,
            MaskType maskType,
            int infillSBottomTopLayerCount,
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
            // This constructor takes no model or mesh parameter, and both of those properties are
            // JsonIgnore. A MaskPart read from JSON therefore always has Model and Mesh set to
            // null until a caller assigns them. Newtonsoft.Json matches the parameters to JSON
            // properties by name, ignoring case. If a parameter is renamed, the saved value for it
            // is dropped and the type default is used instead.
            Id = id;
            PartId = partId;
            LayerIndex = layerIndex;
            Priority = priority;
            // Name and Type are plain strings that are copied as given. Nothing here ties them to
            // MaskType, which is a separate enum setting.
            Name = name;
            Type = type;
            // MaskType is read from JSON along with the other settings. It is not derived from the
            // mesh or from the model type string.
            MaskType = maskType;
            // The count is stored without checks, including 0 and negative values. Its property
            // comment describes it as a solid band at both the bottom and the top. For example, a
            // value of 3 gives three solid layers at the bottom, then infill, then three solid
            // layers at the top.
            InfillSBottomTopLayerCount = infillSBottomTopLayerCount;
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
            // The angle list is kept as a raw string and is neither parsed nor checked for null.
            InfillFSolidAngleList = infillFSolidAngleList;
            InfillPCellularFillDensity = infillPCellularFillDensity;
            InfillPCellularFillType = infillPCellularFillType;
            InfillPCellularFillAngle = infillPCellularFillAngle;
            InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
        }

        /// <summary>
        /// Создает маску.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static MaskPart Create(
            Guid partId,
            int layerIndex,
            int priority,
            string modelName,
            string modelType,
            string model)
        {
            // A new MaskRuleLimits instance is created on each call, and only its DefaultValue
            // members are used. Masks draw their defaults from a different limits class than layup
            // rules, so the starting values of the two types can differ.
            var rules = new MaskRuleLimits();

            // The arguments are positional and follow the public constructor. Many neighbouring
            // parameters are int, so a swap still compiles and silently puts defaults into the
            // wrong settings. Because that constructor has no model parameter, the model string is
            // assigned afterwards. Each call generates a new Id. The modelName and modelType
            // arguments become Name and Type.
            return new MaskPart(
                   Guid.NewGuid(),
                   partId,
                   layerIndex,
                   priority,
                   modelName,
                   modelType,
                rules.MaskType.DefaultValue,
                rules.InfillSBottomTopLayerCount.DefaultValue,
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
                rules.InfillPCellularFillAngleStep.DefaultValue)
            {
                // This assignment runs after the constructor, which cannot take the model. Mesh is
                // not set here and stays null on every mask returned by Create.
                Model = model,
            };
        }
    }
}
