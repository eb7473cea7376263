/*
 * Delegate shape for reporting numeric progress by id, with a boolean completion callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
