using System;
using Aura.Models.Enums;

namespace Aura.Models.DTO.Project
{
	/// <summary>
	/// Класс отображения данных о маске области детали
	/// </summary>
	public record MaskPartDTO(
		Guid Id,
		Guid PartId,
		int LayerIndex,
		int Priority,
		string Name,
		string Model,
		MaskType MaskType,
		int InfillPSolidBottomTopLayerCount,
		int Inset0Count,
		int InsetXPCount,
		bool GenerateFiberPerimeters,
		int InsetFOuterCount,
		int InsetFInnerCount,
		int InsetXPOuterWithFiberCount,
		int InsetXPInnerWithFiberCount,
		bool GenerateFiberInfill,
		FiberInfillType InfillFType,
		int InfillFRhombicFillDensity,
		int InfillFRhombicFirstRibAngle,
		int InfillFRhombicSecondRibAngle,
		int InfillFAnisogridFillDensity,
		int InfillFAnisogridFillAngle,
		int InfillFAnisogridRibsAngle,
		int InfillFIsogridFillDensity,
		int InfillFIsogridFillAngle,
		int InfillFTetragridFillDensity,
		int InfillFTetragridFillAngle,
		int InfillFTetragridRibsAngle,
		int InfillFTetragridSideAngle,
		string InfillFSolidAngleList,
		int InfillPCellularFillDensity,
		InfillType InfillPCellularFillType,
		double InfillPCellularFillAngle,
		double InfillPCellularFillAngleStep)
	{
		/// <summary>
		/// Id
		/// </summary>
		public Guid Id { get; init; } = Id;
		/// <summary>
		/// Id детали
		/// </summary>
		public Guid PartId { get; init; } = PartId;
		/// <summary>
		/// Индекс слоя детали
		/// </summary>
		public int LayerIndex {  get; init; } = LayerIndex;
		/// <summary>
		/// Приоритет
		/// </summary>
		public int Priority { get; init; } = Priority;
		/// <summary>
		/// Имя
		/// </summary>
		public string Name { get; init; } = Name;
		/// <summary>
		/// Имя модели Mesh
		/// </summary>
		public string Model { get; init; } = Model;
		/// <summary>
		/// Тип маски
		/// </summary>
		public MaskType MaskType { get; init; } = MaskType;
		/// <summary>
		/// Plastic: solid bottom/top layer count
		/// </summary>
		public int InfillPSolidBottomTopLayerCount { get; init; } = InfillPSolidBottomTopLayerCount;
		/// <summary>
		/// Plastic: number of Inset0
		/// </summary>
		public int Inset0Count { get; init;  } = Inset0Count;
		/// <summary>
		/// Plastic: number of InsetX
		/// </summary>
		public int InsetXPCount { get; init; } = InsetXPCount;
		/// <summary>
		/// Fiber: generate island perimeters
		/// </summary>
		public bool GenerateFiberPerimeters { get; init; } = GenerateFiberPerimeters;
		/// <summary>
		/// Fiber: number of outer perimeters
		/// </summary>
		public int InsetFOuterCount { get; init; } = InsetFOuterCount;
		/// <summary>
		/// Fiber: number of inner perimeters
		/// </summary>
		public int InsetFInnerCount { get; init; } = InsetFInnerCount;
		/// <summary>
		/// Plastic: number of InsetXP Outer next to Fiber
		/// </summary>
		public int InsetXPOuterWithFiberCount { get; init; } = InsetXPOuterWithFiberCount;
		/// <summary>
		/// Plastic: number of InsetXP Inner next to Fiber
		/// </summary>
		public int InsetXPInnerWithFiberCount { get; init; } = InsetXPInnerWithFiberCount;
		/// <summary>
		/// Fiber: generate islands fiber infill
		/// </summary>
		public bool GenerateFiberInfill { get; init; } = GenerateFiberInfill;
		/// <summary>
		/// Тип волоконного инфила
		/// </summary>
		public FiberInfillType InfillFType { get; init; } = InfillFType;
		/// <summary>
		/// Rhombic fill 
		/// </summary>
		public int InfillFRhombicFillDensity { get; init; } = InfillFRhombicFillDensity;
		/// <summary>
		/// Rhombic first rib angle
		/// </summary>
		public int InfillFRhombicFirstRibAngle { get; init; } = InfillFRhombicFirstRibAngle;
		/// <summary>
		/// Rhombic second rib angle
		/// </summary>
		public int InfillFRhombicSecondRibAngle { get; init; } = InfillFRhombicSecondRibAngle;
		/// <summary>
		/// Anisogrid main fill
		/// </summary>
		public int InfillFAnisogridFillDensity { get; init; } = InfillFAnisogridFillDensity;
		/// <summary>
		/// Anisogrid main fill angle
		/// </summary>
		public int InfillFAnisogridFillAngle { get; init; } = InfillFAnisogridFillAngle;
		/// <summary>
		/// Anisogrid ribs angle
		/// </summary>
		public int InfillFAnisogridRibsAngle { get; init; } = InfillFAnisogridRibsAngle;
		/// <summary>
		/// Isogrid main fill
		/// </summary>
		public int InfillFIsogridFillDensity {  get; init; } = InfillFIsogridFillDensity;
		/// <summary>
		/// Isogrid main fill angle
		/// </summary>
		public int InfillFIsogridFillAngle { get; init; } = InfillFIsogridFillAngle;
		/// <summary>
		/// Tetragrid main fill %
		/// </summary>
		public int InfillFTetragridFillDensity {  get; init; } = InfillFTetragridFillDensity;
		/// <summary>
		/// Tetragrid main fill angle
		/// </summary>
		public int InfillFTetragridFillAngle {  get; init; } = InfillFTetragridFillAngle;
		/// <summary>
		/// Tetragrid ribs angle
		/// </summary>
		public int InfillFTetragridRibsAngle {  get; init; } = InfillFTetragridRibsAngle;
		/// <summary>
		/// Tetragrid side angle
		/// </summary>
		public int InfillFTetragridSideAngle {  get; init; } = InfillFTetragridSideAngle;
		/// <summary>
		/// Solid angle list
		/// </summary>
		public string InfillFSolidAngleList {  get; init; } = InfillFSolidAngleList;
		/// <summary>
		/// Cellular fill %
		/// </summary>
		public int InfillPCellularFillDensity { get; init; } = InfillPCellularFillDensity;
		/// <summary>
		/// Тип пластикового инфила
		/// </summary>
		public InfillType InfillPCellularFillType { get; init; } = InfillPCellularFillType;
		/// <summary>
		/// Cellular angle
		/// </summary>
		public double InfillPCellularFillAngle { get; init; } = InfillPCellularFillAngle;
		/// <summary>
		/// Cellular angle step while uneven layers number
		/// </summary>
		public double InfillPCellularFillAngleStep { get; init; } = InfillPCellularFillAngleStep;

	}
}
