/*
 * Keeps the inspiring-dream thought active at its first stage for any pawn.
 */
using Verse;
using RimWorld;

namespace Inspiration
{
    class ThoughtWorker_InspiringDream : ThoughtWorker
    {
        protected override ThoughtState CurrentStateInternal(Pawn p)
        {
            return ThoughtState.ActiveAtStage(0);
        }
    }
}
