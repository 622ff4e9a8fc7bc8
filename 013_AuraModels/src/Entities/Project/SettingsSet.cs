using System;
using Newtonsoft.Json;

namespace Aura.Models.Entities.Project;

/// <summary>
/// Printer, Profile, SemanticSet settings used to create print commands
/// </summary>
public class SettingsSet
{
	/// <summary>
	/// Identifier of SettingsSet
	/// </summary>
	public Guid Id { get; }

	/// <summary>
	/// Identifier of Printer which is supports by the SettingsSet
	/// </summary>
	public Guid? PrinterId { get; }
    
	/// <summary>
	/// Identifier of Profile of the SettingsSet
	/// </summary>
	public Guid? ProfileId { get; }

	#region SemanticSet
	/// <summary>
	/// Identifier of SemanticSet for online outer insets
	/// </summary>
	public Guid? Inset0SemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online other insets
	/// </summary>
	public Guid? InsetXpSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online solid and sparse infills
	/// </summary>
	public Guid? InfillPSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online cellular infills
	/// </summary>
	public Guid? InfillPCellularSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online supports structures
	/// </summary>
	public Guid? SupportSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online support interfaces
	/// </summary>
	public Guid? SupportInterfaceSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online brim
	/// </summary>
	public Guid? BrimSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for online skirt
	/// </summary>
	public Guid? SkirtSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for first inset
	/// </summary>
	public Guid? InsetXfSemId { get; }
    
	/// <summary>
	/// Identifier of SemanticSet for first solid and sparse infill
	/// </summary>
	public Guid? InfillFSemId { get; }
	#endregion
    
	/// <summary>
	/// SettingsSet constructor
	/// </summary>
	/// <param name="id">Identifier of SettingsSet</param>
	/// <param name="printerId">Identifier of Printer which is supports by the SettingsSet</param>
	/// <param name="profileId">Identifier of Profile of the SettingsSet</param>
	/// <param name="inset0SemId">Identifier of SemanticSet for online outer insets</param>
	/// <param name="insetXpSemId">Identifier of SemanticSet for online other insets</param>
	/// <param name="infillPSemId">Identifier of SemanticSet for online solid and sparse infills</param>
	/// <param name="infillPCellularSemId">Identifier of SemanticSet for online cellular infills</param>
	/// <param name="supportSemId">Identifier of SemanticSet for online supports structures</param>
	/// <param name="supportInterfaceSemId">Identifier of SemanticSet for online supports interface</param>
	/// <param name="brimSemId">Identifier of SemanticSet for online brim</param>
	/// <param name="skirtSemId">Identifier of SemanticSet for online skirt</param>
	/// <param name="insetXfSemId">Identifier of SemanticSet for first insets</param>
	/// <param name="infillFSemId">Identifier of SemanticSet for first solid and sparse infills</param>
	[JsonConstructor]
	public SettingsSet(Guid id,
		Guid? printerId,
		Guid? profileId,
		Guid? inset0SemId,
		Guid? insetXpSemId,
		Guid? infillPSemId,
		Guid? infillPCellularSemId,
		Guid? supportSemId,
		Guid? supportInterfaceSemId,
		Guid? brimSemId,
		Guid? skirtSemId,
		Guid? insetXfSemId,
		Guid? infillFSemId)
	{
		// Every field is copied through unchanged, so a null identifier stays null and no check
		// ties the set to a printer or profile. The constructor is marked for Newtonsoft.Json,
		// which matches each JSON property to a parameter by name, so renaming a parameter
		// silently leaves that property at its default.
		Id = id;
		PrinterId = printerId;
		ProfileId = profileId;
		// Online outer insets and other insets take separate ids, and first insets and first
		// infills have their own ids further down, so one layer can mix several semantic sets.
		Inset0SemId = inset0SemId;
		InsetXpSemId = insetXpSemId;
		InfillPSemId = infillPSemId;
		InfillPCellularSemId = infillPCellularSemId;
		SupportSemId = supportSemId;
		SupportInterfaceSemId = supportInterfaceSemId;
		BrimSemId = brimSemId;
		SkirtSemId = skirtSemId;
		InsetXfSemId = insetXfSemId;
		InfillFSemId = infillFSemId;
	}
}
