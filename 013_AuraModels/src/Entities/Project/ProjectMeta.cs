/*
 * Holds a project's id, name, three thumbnail strings and an approval flag that only the full
 * constructor can set.
 */
using System;

namespace Aura.Models.Entities.Project
{
    public class ProjectMeta
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Thumbnail56 { get; set; }
        public string Thumbnail80 { get; set; }
        public string Thumbnail256 { get; set; }
        /// <summary>
        /// Get-only, so it is assignable only in a constructor; the parameterless one leaves it
        /// false.
        /// </summary>
        public bool IsBelmetoApproved { get; }

        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public ProjectMeta() { }
        public ProjectMeta(Guid id, string name, string thumbnail56, string thumbnail80, string thumbnail256, bool isBelmetoApproved)
        {
            Id = id;
            Name = name;
            Thumbnail56 = thumbnail56;
            Thumbnail80 = thumbnail80;
            Thumbnail256 = thumbnail256;
            IsBelmetoApproved = isBelmetoApproved;
        }
    }
}
