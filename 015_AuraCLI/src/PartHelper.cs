/*
 * Turns meshes into SlicingEngine.Part objects, attaching either mask parts or layup rules to
 * each. Files are loaded through IMeshService, which returns meshes grouped by their source path.
 * The JSON-driven path first checks the input file with IFileService, reads a ModelsInputData
 * description with IJsonService, and applies each model's transformation to its meshes and masks.
 * Both LoadPartsAsync overloads send every mesh through the first CreatePart overload on the
 * thread pool and collect the results with Task.WhenAll. The entity overload builds its meshes
 * from STL model strings rather than from files.
 */
namespace Aura.CLI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Aura.Engine.Util.Services;
    using Aura.Models.Enums;
    using g3;
    using SettingsDB.Settings;

    /// <summary>
    /// PartHelper implementation.
    /// </summary>
    public class PartHelper : IPartHelper
    {
        private readonly IMeshService _meshService;
        private readonly IJsonService _jsonService;
        private readonly IFileService _fileService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PartHelper"/> class.
        /// </summary>
        /// <param name="meshService">The mesh service.</param>
        /// <param name="fileService">The file service.</param>
        /// <param name="jsonService">The json serivce.</param>
        public PartHelper(IMeshService meshService, IFileService fileService, IJsonService jsonService)
        {
            this._meshService = meshService;
            this._fileService = fileService;
            this._jsonService = jsonService;
        }

        /// <summary>
        /// Builds one part from a raw mesh; the rule and mask lists are stored by reference, so a
        /// part shares them with every other part created from the same lists.
        /// </summary>
        public SlicingEngine.Part CreatePart(IDeformableMesh rawMesh, List<LayupRule> layupRules, List<SlicingEngine.MaskPart> maskParts)
        {
            // A null mesh yields a null part rather than an exception, and callers collecting
            // parts receive that null in their list.
            if (rawMesh is null)
            {
                return null;
            }

            var part = new SlicingEngine.Part();
            part.Mesh = SlicingEngine.PartHelper.CreateMesh(rawMesh);
            part.LayupRules = layupRules;
            part.MaskData = maskParts;
            // Masks take precedence: when both lists are non-empty only EnableMaskData is set, and
            // when both are null or empty neither flag is set.
            if (maskParts != null && maskParts.Count > 0)
            {
                part.EnableMaskData = true;
            }
            else if (layupRules != null && layupRules.Count > 0)
            {
                part.EnableLayupData = true;
            }

            return part;
        }

        /// <inheritdoc/>
        public SlicingEngine.Part CreatePart(SettingsDB.Settings.ProjectSettings.EntityWithLayupData entity)
        {
            // Select is lazy, so the mask strings are converted only when ToList runs in the call
            // below; each rule's Model is read as STL and only its first mesh is used.
            var maskParts = entity.MaskRules.Select(
                    maskRule =>
                    {
                        return new SlicingEngine.MaskPart()
                        {
                            Mesh = SlicingEngine.PartHelper.CreateMesh(Aura.Engine.Util.Services.MeshService.ConvertStringToMesh(maskRule.Model, ModelType.STL)[0]),
                            Priority = maskRule.Priority,
                            MaskRule = maskRule,
                        };
                    });

            // The entity's own model is likewise converted as STL, and only the first mesh it
            // yields becomes the part.
            return this.CreatePart(
                Aura.Engine.Util.Services.MeshService.ConvertStringToMesh(entity.Model, ModelType.STL)[0],
                entity.LayupRules,
                maskParts.ToList());
        }

        /// <inheritdoc/>
        public async System.Threading.Tasks.Task<List<SlicingEngine.Part>> LoadPartsAsync(
          List<string> modelPaths,
          bool center,
          double buildPlateXSize,
          double buildPlateYSize)
        {
            var meshesTuple = await this._meshService.LoadMeshesAsync(modelPaths);

            // Centering happens only when exactly one path was given and that file produced
            // exactly one mesh, e.g. a single STL with one body; multi-body files are left in
            // place.
            if (center && modelPaths.Count == 1 &&
                meshesTuple.First(a => a.Item1 == modelPaths[0]).Item2.Count == 1)
            {
                this._meshService.CenterMesh(
                    meshesTuple.First(a => a.Item1 == modelPaths[0]).Item2.First(),
                    buildPlateXSize,
                    buildPlateYSize);
            }

            var partTasks = new List<Task<SlicingEngine.Part>>();
            foreach (var meshTuple in meshesTuple)
            {
                foreach (IDeformableMesh mesh in meshTuple.Item2)
                {
                    // No rules or masks are passed, so parts loaded this way have neither mask nor
                    // layup data enabled.
                    Task< SlicingEngine.Part> partTask = Task.Run(() => this.CreatePart(mesh, null, null));

                    partTasks.Add(partTask);
                }
            }

            // WhenAll returns results in the order the tasks were added, so parts follow the file
            // order and then mesh order within each file.
            return (await Task.WhenAll(partTasks)).ToList();
        }

        /// <inheritdoc/>
        public async Task<List<SlicingEngine.Part>> LoadPartsAsync(string inputFilePath)
        {
            // Checked up front so a bad path fails with a clear message before deserialization is
            // attempted.
            if (!this._fileService.FileExists(inputFilePath))
            {
                throw new Exception("Invalid path to input data file");
            }

            var data = this._jsonService.DeserializeObject<ModelsInputData>(inputFilePath);

            var meshesTuple = await this._meshService.LoadMeshesAsync(
              data.Models.Select(a => a.Filepath).ToList());

            // Compares the number of path groups returned with the number of model entries; a
            // mismatch aborts the whole load.
            if (meshesTuple.Count != data.Models.Count)
            {
                throw new Exception(
                  $"Can't load meshes from input file: {inputFilePath}");
            }

            // Keys are the mesh lists themselves, compared by reference; two entries with the same
            // Filepath resolve to the same list and make Add throw.
            var dict = new Dictionary<List<IDeformableMesh>, ModelInputData>();
            foreach (ModelInputData model in data.Models)
            {
                dict.Add(
                    meshesTuple.First(a => a.Item1 == model.Filepath).Item2,
                    model);
            }

            var partTasks = new List<Task<SlicingEngine.Part>>();
            foreach (var meshes in dict)
            {
                // The model's transformation is applied to its meshes before parts are built, and
                // the same transformation is reused for its masks below.
                Aura.Engine.Util.Services.MeshService.TransformMeshes(meshes.Key, meshes.Value.Transformation);
                var layupRules = new List<LayupRule>();
                var maskParts = new List<SlicingEngine.MaskPart>();
                if (meshes.Value.Masks != null && meshes.Value.Masks.Count > 0)
                {
                    var masks = await this._meshService.LoadMeshesAsync(
                        meshes.Value.Masks.Select(a => a.Filepath).ToList());

                    if (masks.Count != meshes.Value.Masks.Count)
                    {
                        throw new Exception(
                          $"Can't load mask meshes from input file: {inputFilePath}");
                    }

                    // Mask meshes are flattened across files and then paired by index with the
                    // mask entries, so mesh i takes the rule and priority of Masks[i]; this lines
                    // up when each mask file yields one mesh.
                    IDeformableMesh[] transformedMasks = masks.SelectMany(a => a.Item2).ToArray();
                    Aura.Engine.Util.Services.MeshService.TransformMeshes(transformedMasks, meshes.Value.Transformation);

                    for (var i = 0; i < transformedMasks.Length; i++)
                    {
                        SlicingEngine.MaskPart maskPart = new SlicingEngine.MaskPart()
                        {
                            MaskRule = meshes.Value.Masks[i].MaskRule,
                            Mesh = SlicingEngine.PartHelper.CreateMesh(transformedMasks[i]),
                            Priority = meshes.Value.Masks[i].MaskRule.Priority,
                        };
                        maskParts.Add(maskPart);
                    }
                }
                else if (meshes.Value.LayupRules != null)
                {
                    foreach (var l in meshes.Value.LayupRules?.OrderBy(a => a.Priority))
                    {
                        layupRules.Add(l);
                    }
                }

                foreach (IDeformableMesh entity in meshes.Key)
                {
                    // Each iteration has its own entity variable, so every task gets its own mesh,
                    // while all meshes of one model share the same layupRules and maskParts lists.
                    Task<SlicingEngine.Part> partTask = Task.Run(() => this.CreatePart(entity, layupRules, maskParts));
                    partTasks.Add(partTask);
                }
            }

            // Waits for every part task; if any CreatePart call throws, awaiting WhenAll rethrows
            // that exception and no list is returned.
            return (await Task.WhenAll(partTasks)).ToList();
        }
    }
}
