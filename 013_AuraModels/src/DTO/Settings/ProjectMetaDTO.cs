/*
 * Value-compared record of a project's id, name, three thumbnails and approval flag.
 */
using System;

namespace Aura.Models.DTO.Settings
{
    public record ProjectMetaDTO(Guid Id, string Name, string Thumbnail56, string Thumbnail80, string Thumbnail256,
        bool IsBelmetoApproved);
}
