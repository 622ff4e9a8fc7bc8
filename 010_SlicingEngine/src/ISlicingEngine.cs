using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Aura.Engine.Util.Services;
using Aura.Models.Entities;
using SettingsDB.Models;

namespace SlicingEngine
{
    /// <summary>
    /// Turns parts and a session into a generation result; failures come back as the exception
    /// item instead of being thrown.
    /// </summary>
    public interface ISlicingEngine
    {
        Task<(IGenerationResult result, Exception exception)> GenerateAsync(SessionSet sessionSet, List<Part> parts, byte[] stlBytes, Point3D centerPoint, GenerationService generationData, CancellationToken ct, IGenerationResultBuilder rb = null);
    }
}
