/*
 * Converts old entity records that carry layup data into the new project-settings form.
 * ConvertOldModels rebuilds each record's points and smooth triangles as a mesh, places it in a
 * new Design to get a layer, and passes the mesh, layer and record to ConvertOldModel. That method
 * turns each layup entry into a new LayupRule through CreateLayupRule and drops one rule with the
 * highest priority. It also stores the mesh as gzip-compressed STL text in Base64 through
 * ConvertEntityToString. The output has one result per input record, in input order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SettingsConverter
{
    public static class ProjectSettingFactory
    {
        public static List<SettingsDB.Settings.ProjectSettings.EntityWithLayupData> ConvertOldModels(List<EntityWithLayupData> entitiesWithLayupData)
        {
            List<SettingsDB.Settings.ProjectSettings.EntityWithLayupData> newEntitesWithLayupData = new List<SettingsDB.Settings.ProjectSettings.EntityWithLayupData>();
            foreach (EntityWithLayupData item in entitiesWithLayupData)
            {
                // The mesh is sized from the record's point and triangle counts, so the two loops
                // below fill every slot and read the record's lists with the same index.
                devDept.Eyeshot.Entities.Mesh mesh = new devDept.Eyeshot.Entities.Mesh(item.Points.Count, item.Triangles.Count, devDept.Eyeshot.Entities.Mesh.natureType.RichSmooth);

                for (int i = 0; i < mesh.Vertices.Length; i++)
                    mesh.Vertices[i] = new devDept.Geometry.Point3D(item.Points[i].X, item.Points[i].Y, item.Points[i].Z);


                for (int i = 0; i < mesh.Triangles.Length; i++)
                {
                    // Each triangle keeps its vertex indices and its normals N1 to N3, so those
                    // indices must point into the record's Points in their original order.
                    devDept.Geometry.SmoothTriangle tri = item.Triangles[i];
                    mesh.Triangles[i] = new devDept.Geometry.SmoothTriangle(tri.V1, tri.V2, tri.V3, tri.N1, tri.N2, tri.N3);

                }

                // A fresh Design is made for each record; its first layer only feeds the layer
                // collection that the STL writer needs.
                devDept.Eyeshot.Control.Design design = new devDept.Eyeshot.Control.Design();
                design.Entities.Add(mesh);
                devDept.Eyeshot.Layer layer = design.Layers.First();

                // 25 degrees in radians: 25 / 180 * π ≈ 0.436.
                mesh.SmoothingAngle = 25d / 180 * Math.PI;
                
                var newEntityLayupData = ConvertOldModel(layer, item, mesh);

                newEntitesWithLayupData.Add(newEntityLayupData);
            }

            return newEntitesWithLayupData;
        }

        public static SettingsDB.Settings.ProjectSettings.EntityWithLayupData ConvertOldModel(devDept.Eyeshot.Layer layer, EntityWithLayupData entityLayupData, devDept.Eyeshot.Entities.Entity entity)
        {
            // Every conversion gets a fresh entity Guid, so converting the same data twice gives
            // different Guids; the rules take the entity's Guid as their parent.
            Guid parentGuid = Guid.NewGuid();
            List<SettingsDB.Settings.LayupRule> newLayupDatas = new List<SettingsDB.Settings.LayupRule>();
            // With null LayupDatas the rule list stays empty and no rule is removed.
            if (entityLayupData.LayupDatas!=null)
            {
                foreach (LayupDataLayerIndex item in entityLayupData.LayupDatas)
                {
                    SettingsDB.Settings.LayupRule dataToCopy = CreateLayupRule(item.LayerIndex, item.RegionData.TruePriority, item.RegionData.StartHeightMM, item.RegionData.EndHeightMM, item.RegionData.LayupRule, parentGuid);
                    newLayupDatas.Add(dataToCopy);
                }

                // FindIndex returns the first rule holding the highest priority, so with
                // priorities 1, 3, 3 only index 1 is removed. On an empty list the predicate never
                // runs, so Max is never called on an empty sequence, and FindIndex returns -1,
                // which the guard skips.
                int maxPriorityIndex = newLayupDatas.FindIndex(a => a.Priority == newLayupDatas.Max(b => b.Priority));
                if (maxPriorityIndex >= 0)
                    newLayupDatas.RemoveAt(maxPriorityIndex);
            }

            // The result gets the parent Guid, the remaining rules, an empty mask-rule list, the
            // model name, the serialized mesh, the Model type and the record's enabled flags, with
            // false and true for the last two arguments.
            return new SettingsDB.Settings.ProjectSettings.EntityWithLayupData(parentGuid, newLayupDatas, new List<SettingsDB.Settings.MaskRule>(), entityLayupData.ModelName,
                ConvertEntityToString(entity, new devDept.Eyeshot.LayerKeyedCollection(layer)), Aura.Models.Enums.ModelType.Model, entityLayupData.TrueEnabled, entityLayupData.TrueEnableData, false, true);
        }

        private static string ConvertEntityToString(devDept.Eyeshot.Entities.Entity entity, devDept.Eyeshot.LayerKeyedCollection layersCollection)
        {
            // entityMemStream receives the plain STL output, and stlMemStream receives the
            // gzip-compressed copy that is encoded at the end.
            using (MemoryStream stlMemStream = new MemoryStream())
            using (MemoryStream entityMemStream = new MemoryStream())
            {
                devDept.Eyeshot.Translators.WriteSTL writeSTL = new devDept.Eyeshot.Translators.WriteSTL(new devDept.Eyeshot.Translators.WriteParams(new List<devDept.Eyeshot.Entities.Entity>() { entity }, layersCollection, null, false), entityMemStream, false);
                writeSTL.DoWork();

                // leaveOpen is true, so closing the gzip stream leaves stlMemStream readable for
                // ToArray.
                using (var zip = new System.IO.Compression.GZipStream(stlMemStream, System.IO.Compression.CompressionMode.Compress, true))
                {
                    entityMemStream.Seek(0, System.IO.SeekOrigin.Begin);
                    entityMemStream.WriteTo(zip);
                    zip.Flush();
                    // Closing the gzip stream before ToArray writes its last block and footer;
                    // reading earlier would give incomplete gzip data.
                    zip.Close();
                    return Convert.ToBase64String(stlMemStream.ToArray());
                }
            }
        }

        private static SettingsDB.Settings.LayupRule CreateLayupRule(int layerIndex, int priority, double startHeightMM, double endHeightMM, Settings.Memento.ILayupRule layupRule, Guid parentGuid)
        {
            // The rule is tied to its entity through the parent Guid passed to the constructor;
            // layer, priority and height range come from the old region data.
            SettingsDB.Settings.LayupRule newLayupDataToCopy = new SettingsDB.Settings.LayupRule(parentGuid, true)
            {
                LayerIndex = layerIndex,
                Priority = priority,
                StartHeightMM = startHeightMM,
                EndHeightMM = endHeightMM
            };

            // Each setting's Total is copied from the matching True-prefixed value of the old
            // rule.
            newLayupDataToCopy.Inset0Count.Total = layupRule.TrueInset0Count;
            newLayupDataToCopy.InsetXPCount.Total = layupRule.TrueInsetXPOnlyCount;
            newLayupDataToCopy.GenerateFiberPerimeters.Total = layupRule.TrueGenerateFiberPerimeters;
            newLayupDataToCopy.InsetFOuterCount.Total = layupRule.TrueInsetFOuterCount;
            newLayupDataToCopy.InsetFInnerCount.Total = layupRule.TrueInsetFInnerCount;
            newLayupDataToCopy.InsetXPOuterWithFiberCount.Total = layupRule.TrueOuterPlasticWhenFiberCount;
            newLayupDataToCopy.InsetXPInnerWithFiberCount.Total = layupRule.TrueInnerPlasticWhenFiberCount;
            newLayupDataToCopy.GenerateFiberInfill.Total = layupRule.TrueGenerateFiberInfill;
            // The infill type is matched by name: the old value's text is parsed into
            // FiberInfillType, and Enum.Parse throws ArgumentException if no member has that name.
            newLayupDataToCopy.InfillFType.Total = (Aura.Models.Enums.FiberInfillType)Enum.Parse(typeof(Aura.Models.Enums.FiberInfillType), layupRule.TrueFiberInfillType.ToString());
            newLayupDataToCopy.InfillFRhombicFillDensity.Total = layupRule.TrueRombicGridDensity;
            newLayupDataToCopy.InfillFRhombicFirstRibAngle.Total = layupRule.TrueRombicGridFirstRibAngle;
            newLayupDataToCopy.InfillFRhombicSecondRibAngle.Total = layupRule.TrueRombicGridSecondRibAngle;
            newLayupDataToCopy.InfillFAnisogridFillDensity.Total = layupRule.TrueAnisogridDensity;
            newLayupDataToCopy.InfillFAnisogridFillAngle.Total = layupRule.TrueAnisogridOrientation;
            newLayupDataToCopy.InfillFAnisogridRibsAngle.Total = layupRule.TrueAnisogridAngleBetweenMainRibs;
            newLayupDataToCopy.InfillFIsogridFillDensity.Total = layupRule.TrueIsogridDensity;
            newLayupDataToCopy.InfillFIsogridFillAngle.Total = layupRule.TrueIsogridOrientation;
            // The solid angle list is copied from AngleList as it stands, not from a True-prefixed
            // value.
            newLayupDataToCopy.InfillFSolidAngleList.Total = layupRule.AngleList;
            newLayupDataToCopy.InfillPCellularFillDensity.Total = layupRule.TrueInfillCPercent;

            newLayupDataToCopy.FixChanges();

            return newLayupDataToCopy;
        }
    }
}
