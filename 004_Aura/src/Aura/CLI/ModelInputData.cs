/*
 * Plain data holders for model input: each model has a file path, a transformation, layup rules
 * and masks, where each mask pairs a file with its rule; ModelsInputData holds the list of models.
 */
using Aura.Models.Entities;
using SettingsDB.Settings;
using System.Collections.Generic;

namespace Aura.CLI
{
    public class ModelInputData
    {
        public string Filepath { get; set; }
        public ModelTransformation Transformation { get; set; }
        public List<LayupRule> LayupRules { get; set; }
        public List<MaskInputData> Masks { get; set; }
    }

    public class MaskInputData
    {
        public string Filepath { get; set; }
        public MaskRule MaskRule { get; set; }
    }

    public class ModelsInputData
    {
        public List<ModelInputData> Models { get; set; }
    }
}
