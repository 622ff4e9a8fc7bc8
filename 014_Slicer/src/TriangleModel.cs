/*
 * A triangle mesh extended with layup rules, attached masks and two flags for enabling layup and
 * mask data, all plain settable properties with no checks between them. The constructor does not
 * set LayupRules or Masks, so both stay null until a caller assigns lists.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Settings;

namespace Slicer
{
    [ExcludeFromCodeCoverage]
    
    public class TriangleModel : TriangleEntity, ITriangleModel
    {
        private bool _enableLayupData;
        private bool _enableMaskData;
        private List<LayupRule> _layupRules;
        private List<ITriangleMask> _masks;

        public bool EnableLayupData
        {
            get => _enableLayupData;
            set => _enableLayupData = value;
        }

        public bool EnableMaskData
        {
            get => _enableMaskData;
            set => _enableMaskData = value;
        }

        public List<LayupRule> LayupRules
        {
            get => _layupRules;
            set => _layupRules = value;
        }

        public List<ITriangleMask> Masks
        {
            get => _masks;
            set => _masks = value;
        }


        public TriangleModel(string name) : base(name) { }
    }
}
