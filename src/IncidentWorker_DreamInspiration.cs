/*
 * Runs as a RimWorld incident that tries to give one colonist an inspiring dream. It gathers
 * living free colonists of the player faction from every map and keeps those with at least one
 * skill below 20 that is not totally disabled. It then picks one at random. Only if that colonist
 * is lying down does it grant 200 xp to a random such skill, add the InspiringDream memory and
 * send a good letter. Otherwise it returns false and nothing changes.
 */
using System.Collections.Generic;
using Verse;
using RimWorld;

namespace Inspiration
{
    class IncidentWorker_DreamInspiration : IncidentWorker
    {
        public override bool TryExecute(IncidentParms parms)
        {
            List<Pawn> pawnList = new List<Pawn>();
            foreach (Map map in Find.Maps)
            {
                foreach (Pawn p in map.mapPawns.FreeColonists)
                {
                    if (p.Dead)
                    {
                        continue;
                    }
                    if (p.Faction != Faction.OfPlayer)
                    {
                        continue;
                    }
                    pawnList.Add(p);
                }
            }
            List<Pawn> neededPawns = new List<Pawn>();
            foreach (Pawn p in pawnList)
            {
                if (p.skills.skills.Exists(oneSkill => oneSkill.levelInt < 20 && !oneSkill.TotallyDisabled)) // is someone need the skill-up ?
                {
                    neededPawns.Add(p);
                }
            }
            if (neededPawns.Count == 0)
            {
                return false;
            }
            // The random pick comes before the lying-down check, so with three candidates and only
            // one in bed, the incident succeeds about one time in three.
            Pawn targetPawn = neededPawns.RandomElement();
            if (targetPawn.jobs.curDriver is JobDriver_LayDown)
            {
                // This list is never empty, because the colonist already passed the same test when
                // it was added to the candidates.
                List<SkillRecord> neededSkills = targetPawn.skills.skills.FindAll(eachSkill => eachSkill.levelInt < 20 && !eachSkill.TotallyDisabled);
                SkillRecord chosenSkill = neededSkills.RandomElement();
                chosenSkill.Learn(200f, false); // 200 xp
                targetPawn.needs.mood.thoughts.memories.TryGainMemory(ThoughtDef.Named("InspiringDream"), targetPawn);
                Find.LetterStack.ReceiveLetter("Inspiring dream", targetPawn.Name + " had an inspiring dream. The skill " + chosenSkill.def.label + " was given 200 xp.", LetterDefOf.Good, targetPawn);

                return true;
            }
            return false;
        }
    }
}
