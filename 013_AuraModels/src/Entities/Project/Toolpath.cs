using System;
using System.Collections.Generic;

namespace Aura.Models.Entities.Project;

/// <summary>
/// Toolpath data
/// </summary>
/// <param name="Id">Identifier of group of steps</param>
/// <param name="Steps">Data about steps of toolpath</param>
/// <param name="MaxLineShift">Maximal shift of line during compensation of flexibility</param>
public record Toolpath(Guid Id, List<ToolpathStep> Steps, double MaxLineShift);
