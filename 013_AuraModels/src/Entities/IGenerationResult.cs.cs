using Newtonsoft.Json;
using System;

namespace Aura.Models.Entities {
    /// <summary>
    /// An object that holds the G-Code generation 
    /// and collected informations.
    /// </summary>
    public class IGenerationResult {
        /// <summary>
        /// Set by the code that fills the result; not assigned anywhere in this type.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Holds the whole generated toolpath text as one string.
        /// </summary>
        public string GCode { get; set; }

        /// <summary>
        /// The mass of the printed part as computed during generation.
        /// </summary>
        public double PartMass { get; set; }

        /// <summary>
        /// Total time.
        /// </summary>
        public double Time { get; set; }
    }
}
