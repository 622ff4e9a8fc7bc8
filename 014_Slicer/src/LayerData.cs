/*
 * Pairs a layer entity with its session set and the layer's absolute Z height, held twice: setting
 * the millimetre value also stores that value times 1000 as an integer.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using SettingsDB.Models;

namespace Slicer
{
    public struct LayerData
    {
        private LayerEntity layerEntity;
        private SessionSet session;
        private double absoluteZMM;
        private int absoluteZUM;

        public LayerEntity LayerEntity { readonly get => layerEntity; set => layerEntity = value; }
        public SessionSet SessionSet { readonly get => session; set => session = value; }

        public double AbsoluteZMM
        {
            get => absoluteZMM;
            set
            {
                absoluteZMM = value;
                // Convert.ToInt32 rounds to the nearest integer, with ties going to even, and
                // throws on overflow; for example, 1.5 mm gives 1500.
                AbsoluteZUM = Convert.ToInt32(absoluteZMM * 1000);
            }
        }

        public int AbsoluteZUM { readonly get => absoluteZUM;private set => absoluteZUM = value; }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return LayerEntity.ToString();
        }
    }
}
