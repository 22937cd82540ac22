/*
 * Runs as a RimWorld incident that raises one skill of a colonist who is busy working or relaxing.
 * It collects living free colonists from all maps, without the faction filter used for dreams, and
 * keeps those with a skill below 20 that is not totally disabled. It picks one at random and
 * succeeds only if that colonist's current job driver is one of six types: bills, mining,
 * finishing construction, viewing art, watching television or visiting a joy thing. A random
 * qualifying skill is then raised and a good letter is sent. Otherwise it returns false.
 */
using Verse;
using RimWorld;
using System.Collections.Generic;
using Verse.AI;

namespace Inspiration
{
    class IncidentWorker_SkillInspiration : IncidentWorker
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
            Pawn targetPawn = neededPawns.RandomElement();
            if (targetPawn.jobs.curDriver is JobDriver_DoBill ||
                targetPawn.jobs.curDriver is JobDriver_Mine ||
                targetPawn.jobs.curDriver is JobDriver_ConstructFinishFrame ||
                targetPawn.jobs.curDriver is JobDriver_ViewArt ||
                targetPawn.jobs.curDriver is JobDriver_WatchTelevision ||
                targetPawn.jobs.curDriver is JobDriver_VisitJoyThing)
            {
                List<SkillRecord> neededSkills = targetPawn.skills.skills.FindAll(eachSkill => eachSkill.levelInt < 20 && !eachSkill.TotallyDisabled);
                SkillRecord chosenSkill = neededSkills.RandomElement();

                // Levels 12 to 19 get 7500 xp through Learn, while lower levels jump up one level
                // directly. For example, level 15 gains 7500 xp, and level 5 becomes 6 without
                // changing its stored xp. Because only skills below 20 qualify, the increment
                // never passes 20.
                if (chosenSkill.levelInt < 20 && chosenSkill.levelInt > 11)
                    chosenSkill.Learn(7500f, false);
                else
                    chosenSkill.levelInt++;

                Find.LetterStack.ReceiveLetter("Inspiration", targetPawn.Name + " was inspired in " + chosenSkill.def.skillLabel + ".", LetterDefOf.Good, targetPawn);

                return true;
            }
            return false;
        }
    }
}
