/*
 * Holds one mesh part of a project: identity, name, model type, enable flags and an optional
 * toolpath, all fixed at construction, plus a settable model string and an in-memory mesh.
 * Changing any fixed value means building a new Part, and JSON reads go through the constructor
 * that takes a toolpath.
 */
using Aura.Models.Enums;
using Aura.Util.Extensions;

using Newtonsoft.Json;

using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;

namespace Aura.Models.Entities.Project;

/// <summary>
/// 3D Mesh Part for <see cref="Project"/> Id Owner
/// </summary>
public class Part
{
	private readonly Guid _guid;
	private readonly string _modelId;

	private readonly ModelType _type;

	private string _model;

	private g3.IMesh _mesh;

	private readonly Toolpath _toolpath;

	private readonly bool _enabled;
	private readonly bool _layupsEnabled;
	private readonly bool _masksEnabled;

	private const bool IncludeLongMesh = true;
	private const bool IncludeCompressedByteMesh = false;
	private const bool IncludeCompressedSByteMesh = false;

	public Guid Id => _guid;
	public string Name => _modelId;

	[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
	public ModelType Type => _type;

	/// <summary>
	/// Left out of JSON but, lacking NotMapped, still part of the mapped entity.
	/// </summary>
	[JsonIgnore]
	public string Model
	{
		get => _model;
		set => _model = value;
	}

	/// <summary>
	/// Neither mapped nor serialized, so a loaded Part has a null mesh until one is assigned.
	/// </summary>
	[NotMapped]
	[JsonIgnore]
	public g3.IMesh Mesh
	{
		get => _mesh;
		set => _mesh = value;
	}

	[NotMapped]
	public Toolpath Toolpath => _toolpath;

	public bool IsEnabled => _enabled;
	public bool IsLayupsEnabled => _layupsEnabled;

	public bool IsMasksEnabled => _masksEnabled;

	/// <summary>
	/// Leaves Toolpath null.
	/// </summary>
	public Part(Guid id, string name, ModelType type, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
	{
		_guid = id;
		_modelId = name;
		_type = type;

		_enabled = isEnabled;
		_layupsEnabled = isLayupsEnabled;
		_masksEnabled = isMasksEnabled;
	}

	/// <summary>
	/// Newtonsoft binds JSON properties to these parameters by name, ignoring case.
	/// </summary>
	[JsonConstructor]
	public Part(Guid id, string name, ModelType type, Toolpath toolpath, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
	{
		_guid = id;
		_modelId = name;
		_type = type;
		_toolpath = toolpath;

		_enabled = isEnabled;
		_layupsEnabled = isLayupsEnabled;
		_masksEnabled = isMasksEnabled;
	}

    /// <summary>
    /// A new part gets a fresh Guid, starts enabled with layups and masks off, and receives its
    /// model after construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
	public static Part Create(string modelName, ModelType modelType, string model, Toolpath toolpath) =>
		new(Guid.NewGuid(), modelName, modelType, toolpath, true, false, false)
		{
			Model = model,
		};
}
