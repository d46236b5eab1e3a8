/*
 * Delegate for reporting progress on an item by id, with the outcome passed to a boolean callback.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
