// Does the host's part: loads the mod and runs each worker.
#:project ../stubs/Stubs.csproj
#:project ../src/Inspiration.csproj
#:property NoWarn=NU1702
using RimWorld;
using Verse;
using Verse.AI;

// Loads defs and worker types from the folder given as the first argument, else the current
// directory; every Def.Named call below needs this load to have run first.
Def.LoadMod(args.Length > 0 ? args[0] : ".");
SkillDef mining = new SkillDef { label = "mining", skillLabel = "Mining" };
Map map = new Map();
Find.Maps.Add(map);
Pawn sleeper = Colonist("Ann", 3, new JobDriver_LayDown());
Pawn miner = Colonist("Bob", 8, new JobDriver_Mine());
Pawn teacher = Colonist("Cid", 14, null);
// Only the teacher gets this trait, which the Inspire weight check further down depends on.
teacher.story.traits.allTraits.Add(TraitDef.Named("InspirationialInsp"));

foreach (string incident in new[] { "DreamInspiration", "SkillInspiration" })
{
    bool done = false;
    // Each attempt is printed, and the loop ends only once the worker reports success.
    for (int i = 1; !done; i++)
    {
        done = Def.Named<IncidentDef>(incident).Worker.TryExecute(new IncidentParms());
        Console.WriteLine(incident + " try " + i + ": " + done);
    }
}
InteractionWorker inspire = Def.Named<InteractionDef>("Inspire").Worker;
if (inspire.RandomSelectionWeight(teacher, miner) > 0)
    inspire.Interacted(teacher, miner, null);
foreach (string letter in Find.LetterStack.letters)
    Console.WriteLine(letter);
Console.WriteLine("InspiringDream stage: " + ThoughtDef.Named("InspiringDream").Worker.CurrentState(sleeper).StageIndex);

// Builds a colonist with a single mining skill at the given level and job driver, and lists it
// among the free colonists of the one map in Find.Maps.
Pawn Colonist(string name, int level, JobDriver? driver)
{
    Pawn p = new Pawn { Name = name };
    p.skills.skills.Add(new SkillRecord { def = mining, levelInt = level });
    p.jobs.curDriver = driver;
    map.mapPawns.FreeColonists.Add(p);
    return p;
}
