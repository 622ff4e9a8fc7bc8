/*
 * Derives the length, volume, mass and cost one material used from a raw consumption figure and
 * spool data, all computed once in the constructor. Plastic and fiber share the length and volume
 * steps but take mass and cost differently.
 */
using System;
using Aura.Models.Enums;
using SettingsDB.Enums;

namespace SettingsDB.Settings.PrintSettings
{
    public class MaterialPrintData
    {
        private readonly MaterialType _materialType;
        private readonly string _name;

        // As Raw value beyond plastic or fiber
        private readonly double _length;

        private readonly double _volume;

        private readonly double _mass;

        // Prices
        private readonly double _cost;

        public MaterialType MaterialType
        {
            get { return _materialType; }
        }

        public string Name
        {
            get { return _name; }
        }

        public double Length
        {
            get { return _length; }
        }

        public double Volume
        {
            get { return _volume; }
        }

        public double Mass
        {
            get { return _mass; }
        }

        public double Cost
        {
            get { return _cost; }
        }

        public MaterialPrintData(string name, MaterialType materialType, double consumption, double diameter, double density, double spoolWeightOrLength, double costPerSpool)
        {
            _name = name;
            _materialType = materialType;

            // Example: consumption 2000 and diameter 1.75 give area 0.875² × π ≈ 2.405, length 2,
            // and volume round(2.405 × 2, 1) = 4.8.
            double crossSectionalArea = Math.Pow(diameter / 2, 2) * Math.PI;

            _length = consumption / 1000;
            _volume = Math.Round(crossSectionalArea * Length, 1);

            // Any other MaterialType leaves mass and cost at 0.
            if (MaterialType == MaterialType.FIBER)
            {
                double spoolLenMg = spoolWeightOrLength * 1000;
                _mass = Math.Round(consumption / 1000000 * density, 1);
                _cost = Length / spoolLenMg * costPerSpool;
            }
            else if (MaterialType == MaterialType.PLASTIC)
            {
                _mass = Math.Round(density * crossSectionalArea * Length, 1);
                // Cost is the rounded Mass as a share of one spool's weight, times the spool
                // price.
                _cost = Mass / spoolWeightOrLength * costPerSpool;
            }
        }

    }
}
