/*
 * Contract for slicing generation: an async call that takes entity assemblies, a session, an
 * edition, generation data and a cancellation token, and yields a result paired with an exception.
 */
using Aura.CORE;
using Aura.Engine.Util.Services;
using LM.Enums;
using SettingsDB.Models;
using SlicingEngine;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.Managers
{
    public interface ISlicingManager
    {
        Task<(GenerationResult, Exception)> GenerateAsync(
               List<EntityAssembly> entityAssembly,
               ISessionModel session,
               Edition edition,
               GenerationService generationData,
               CancellationToken ct
        );
    }
}
