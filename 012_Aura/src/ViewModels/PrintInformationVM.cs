/*
 * Holds summary figures for a print: material lists per extruder, total mass and cost, part mass,
 * and print time. Initialize fills all of them from a list of slot data, and every setter raises
 * PropertyChanged so bound views refresh. Only slots with a nonzero total volume get a material
 * list, but mass and cost are summed over every slot.
 */
using Aura.Models.Entities.PrintData;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Aura.ViewModels {
    public class PrintInformationVM : INotifyPropertyChanged {
        private Dictionary<ExtruderPrintData, List<MaterialPrintData>> _materialsConsumption;

        public Dictionary<ExtruderPrintData, List<MaterialPrintData>> MaterialConsumption {
            get {
                return _materialsConsumption;
            }
            private set {
                _materialsConsumption = value;
                OnPropertyChanged();
            }
        }

        private double _mass;
        public double Mass {
            get {
                return _mass;
            }
            private set {
                _mass = value;
                OnPropertyChanged();
            }
        }
        
        private double _cost;
        public double Cost {
            get {
                return _cost;
            }
            private set {
                _cost = value;
                OnPropertyChanged();
            }
        }
        
        private double _partMass;
        public double PartMass {
            get {
                return _partMass;
            }
            private set {
                _partMass = value;
                OnPropertyChanged();
            }
        }
        
        private int _hours;
        public int Hours {
            get {
                return _hours;
            }
            private set {
                _hours = value;
                OnPropertyChanged();
            }
        }

        private int _minutes;
        public int Minutes {
            get {
                return _minutes;
            }
            // Unlike the other figures, Minutes can also be set from outside Initialize.
            set {
                _minutes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These assignments write the backing fields directly, so no change events fire, and
        /// MaterialConsumption stays null until Initialize runs.
        /// </summary>
        public PrintInformationVM() {
            _partMass = 0;
            _cost = 0;
            _hours = 0;
            _minutes = 0;
        }

        public void Initialize(List<SlotPrintData> materialsDict, double partMass, int hours, int minutes) {
            // Bound views first see zero mass and cost, then the new totals once they are computed
            // below.
            this.Mass = 0;
            this.Cost = 0;

            this.PartMass = partMass;

            Dictionary<ExtruderPrintData, List<MaterialPrintData>> newMaterialsDict = new Dictionary<ExtruderPrintData, List<MaterialPrintData>>();

            if (materialsDict != null) {
                foreach (SlotPrintData slotData in materialsDict) {
                    // A slot whose material volumes are 0 and 0 is skipped; volumes of 0 and 2.5
                    // keep it with both entries. Add throws if two slots share the same Extruder
                    // key.
                    if (slotData.Materials.Sum(a => a.Volume) > 0) {
                        newMaterialsDict.Add(slotData.Extruder, slotData.Materials);
                    }
                }
            }
            MaterialConsumption = newMaterialsDict;

            double mass = 0;
            double cost = 0;
            // This loop covers slots that were filtered out above, so a slot with zero volume and
            // a mass of 1.2 still adds 1.2 to Mass.
            if (materialsDict != null && materialsDict.Any()) {
                foreach (var item in materialsDict) {
                    foreach (var material in item.Materials) {
                        mass += material.Mass;
                        cost += material.Cost;
                    }
                }
            }
            Mass = mass;
            Cost = cost;
            Hours = hours;
            Minutes = minutes;
        }
        
        public void OnUnload() {
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string caller = null) {

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion
    }
}
