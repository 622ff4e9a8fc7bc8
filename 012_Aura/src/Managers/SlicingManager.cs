/*
 * Turns viewport entities and their layup and mask rules into slicer parts and runs the slicing
 * engine on them. GenerateAsync builds the parts through CreatePartsAsync, which starts one
 * background task per assembly that calls CreatePart, which in turn converts the entity with
 * CreateMesh. For tree support it also saves an entity as binary STL and passes its box center.
 * Failures come back beside the result instead of being thrown.
 */
using SlicingEngine;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Linq;
using Aura.CORE;

namespace Aura.Managers
{
    public class SlicingManager : ISlicingManager
    {
        private readonly AuraViewportLayout _viewportLayout;
        private readonly AuraViewportManager _viewportManager;

        public SlicingManager(AuraViewportLayout viewportLayout, AuraViewportManager viewportManager)
        {
            _viewportLayout = viewportLayout;
            _viewportManager = viewportManager;
        }

        /// <summary>
        /// Layup rules and mask data are assigned only when their flag is set, so a disabled
        /// feature leaves the Part's own default in place. The mesh can be null, and the part is
        /// still created.
        /// </summary>
        private Part CreatePart(Entity rawEntity, List<SettingsDB.Settings.LayupRule> layupRule, List<MaskPart> maskData, bool enableLayupData, bool enableMaskData)
        {
            var mesh = CreateMesh(rawEntity);
            var part = new Part { Mesh = mesh };
            part.EnableLayupData = enableLayupData;
            if (enableLayupData)
            {
                part.LayupRules = layupRule;
            }
            part.EnableMaskData = enableMaskData;
            if (enableMaskData)
            {
                part.MaskData = maskData;
            }
            return part;
        }

        private MaskPart CreateMaskPart(MaskRuleExt maskRule)
        {
            var mesh =  CreateMesh(maskRule.EntityModel.Entity);
            return new MaskPart
            {
                Mesh = mesh,
                MaskRule = maskRule,
                Priority = maskRule.Priority
            };
        }

        /// <summary>
        /// Returns null when the viewport manager yields no mesh for the entity. Triangle indices
        /// V1 to V3 point into the rounded points list, so that list must keep the order of
        /// mesh.Vertices.
        /// </summary>
        private Slicer.Mesh CreateMesh(Entity entity)
        {
            var mesh = AuraViewportManager.GetMesh(entity);
            if (mesh == null)
            {
                return null;
            }
            var triangles = new List<Slicer.Triangle>();

            var points = new List<Aura.Models.Entities.Point3D>();
            foreach (var v in mesh.Vertices)
            {
                //Round 3 decimals to prevent double to single conversion error aka inevitable precision error
                var point = new Aura.Models.Entities.Point3D(System.Math.Round(v.X,3), System.Math.Round(v.Y,3), System.Math.Round(v.Z,3));
                points.Add(point);
            }
            foreach (var t in mesh.Triangles)
            {
                var pointList = new List<Aura.Models.Entities.Point3D>
                {
                    points[t.V1],
                    points[t.V2],
                    points[t.V3]
                };
                var triangle = new Slicer.Triangle();
                triangle.SetVertices(pointList);
                triangles.Add(triangle);
            }

            // The box is rounded the same way as the vertices, so its bounds agree with the
            // rounded triangle points, e.g. 1.23456 becomes 1.235.
            return new Slicer.Mesh
            {
                Triangles = triangles,
                BoxMin = new Aura.Models.Entities.Point3D(System.Math.Round(mesh.BoxMin.X,3), System.Math.Round(mesh.BoxMin.Y,3), System.Math.Round(mesh.BoxMin.Z,3)),
                BoxMax = new Aura.Models.Entities.Point3D(System.Math.Round(mesh.BoxMax.X,3), System.Math.Round(mesh.BoxMax.Y,3), System.Math.Round(mesh.BoxMax.Z,3))
            };
        }

        private async System.Threading.Tasks.Task<List<Part>> CreatePartsAsync(List<EntityAssembly> entityAssemblies)
        {
            var partTasks = new List<System.Threading.Tasks.Task<Part>>();
            entityAssemblies.ForEach(pair =>
            {
                // A list is built only when its flag is set. It is null when the flag is off or
                // the rule collection itself is null. Mask meshes are built here on the calling
                // thread, before the task starts.
                var regionData = pair.EnableLayupData ? pair.LayupRulesExt?.ToList() : null;
                var maskData = pair.EnableMaskData ? pair.MaskRulesExt?.Select(CreateMaskPart).ToList() : null;

                // The lambda captures this iteration's locals, so each task gets its own
                // assembly's data.
                partTasks.Add(System.Threading.Tasks.Task.Run(() => CreatePart(pair.EntityModel.Entity, regionData, maskData, pair.EnableLayupData, pair.EnableMaskData)));
            });
            // WhenAll keeps the order of entityAssemblies. If a task faults, the await rethrows
            // and GenerateAsync's catch returns the exception.
            return (await System.Threading.Tasks.Task.WhenAll(partTasks)).Where(a => a != null).ToList();
        }

        public async System.Threading.Tasks.Task<(GenerationResult, System.Exception)> GenerateAsync(List<EntityAssembly> entityWithDataItems, SettingsDB.Models.ISessionModel session, LM.Enums.Edition edition, Aura.Engine.Util.Services.GenerationService generationData, System.Threading.CancellationToken ct)
        {
            try
            {
                var parts = await CreatePartsAsync(entityWithDataItems);
                var sl = new SlicingEngine.SlicingEngine();
                var sessionSet = new SettingsDB.Models.SessionSet(session, edition);
                // Unless the support type is TREE, the engine gets an empty STL and the origin as
                // center.
                var stlBytes = System.Array.Empty<byte>();
                Aura.Models.Entities.Point3D entityCenterPoint = new Aura.Models.Entities.Point3D(0, 0, 0);

                //Create STL bytes to calculate support
                if (sessionSet.Profile.SupportFillType == Aura.Models.Enums.SupportInfillType.TREE)
                {
                    //Only supports single entity
                    foreach (var eassembly in entityWithDataItems)
                    {
                        var entity = eassembly.EntityModel.Entity;
                        stlBytes = _viewportManager.SaveToStlAsByteArrayBinary(entity);
                        // Bounding box center with Z dropped to 0, e.g. min (0,0,0) and max
                        // (10,20,5) give (5,10,0). Each pass overwrites the previous one, so the
                        // last assembly wins.
                        var centerBox = (entity.BoxMax + entity.BoxMin) / 2;
                        entityCenterPoint = new Aura.Models.Entities.Point3D(centerBox.X, centerBox.Y, 0);
                    }
                }

                var (result, ex) = await System.Threading.Tasks.Task.Run(() => sl.GenerateAsync(sessionSet, parts, stlBytes, entityCenterPoint, generationData, ct, null));
                // The engine's exception is passed back, not thrown, as is one from the steps before
                // it (the parts, the session set, the support type, the STL), for instance with no
                // printer in the session. The result is null when generation produced nothing.
                return (result != null ? (GenerationResult)result : null, ex);
            }
            catch (System.Exception ex)
            {
                // Any exception from the steps above comes back with a null result.
                return (null, ex);
            }
        }
    }
}
