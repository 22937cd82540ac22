// Stand-in for the game's API, not the game: only what src/ calls, and a loader for a mod folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using RimWorld;
using Verse.AI;

namespace Verse
{
    public class Def
    {
        public string defName;
        public Type workerClass;
        public static List<Def> All = new List<Def>();
        /// <summary>
        /// A defName that was not loaded throws here, unlike DefDatabase.GetNamed in the game,
        /// which logs an error and returns null.
        /// </summary>
        public static T Named<T>(string defName) where T : Def => All.OfType<T>().First(d => d.defName == defName);
        /// <summary>
        /// Makes a new worker on every call and sets no def on it, unlike the game, which creates
        /// one worker per def, caches it and gives it its def.
        /// </summary>
        protected object MakeWorker() => Activator.CreateInstance(workerClass, true);

        public static void LoadMod(string folder)
        {
            List<Assembly> assemblies = Directory.GetFiles(Path.Combine(folder, "Assemblies"), "*.dll").Select(Assembly.LoadFrom).ToList();
            foreach (string file in Directory.GetFiles(Path.Combine(folder, "Defs"), "*.xml"))
            {
                foreach (XElement x in XDocument.Load(file).Root.Elements())
                {
                    Def def = (Def)Activator.CreateInstance(Type.GetType("RimWorld." + x.Name.LocalName));
                    def.defName = (string)x.Element("defName");
                    string worker = (string)x.Element("workerClass");
                    if (worker != null)
                        def.workerClass = assemblies.Select(a => a.GetType(worker)).First(t => t != null);
                    All.Add(def);
                }
            }
        }
    }

    public class Map { public MapPawns mapPawns = new MapPawns(); }
    public class MapPawns { public List<Pawn> FreeColonists = new List<Pawn>(); }

    public class Pawn
    {
        public string Name;
        public bool Dead;
        public Faction Faction = Faction.OfPlayer;
        public Pawn_SkillTracker skills = new Pawn_SkillTracker();
        public Pawn_JobTracker jobs = new Pawn_JobTracker();
        public Pawn_StoryTracker story = new Pawn_StoryTracker();
        public Pawn_NeedsTracker needs = new Pawn_NeedsTracker();
        public override string ToString() => Name;
    }

    public static class Find
    {
        public static List<Map> Maps = new List<Map>();
        public static LetterStack LetterStack = new LetterStack();
    }

    public class LetterStack
    {
        public List<string> letters = new List<string>();
        public void ReceiveLetter(string label, string text, LetterDef def, Pawn lookTarget) => letters.Add(label + ": " + text);
    }

    public static class Log
    {
        public static void Message(string text) => Console.WriteLine(text);
    }

    public static class GenCollection
    {
        static Random random = new Random();
        public static T RandomElement<T>(this List<T> list) => list.Count == 0 ? default(T) : list[random.Next(list.Count)];
    }
}

namespace Verse.AI
{
    public class JobDriver { }
    public class Pawn_JobTracker { public JobDriver curDriver; }
}

namespace RimWorld
{
    using Verse;

    public class Faction { public static Faction OfPlayer = new Faction(); }
    public enum Passion { None, Minor, Major }
    public class SkillDef { public string label, skillLabel; }

    public class SkillRecord
    {
        public const float XpPerLevel = 5000f;
        public SkillDef def;
        public int levelInt;
        public float xp;
        public Passion passion;
        public bool TotallyDisabled;

        /// <summary>
        /// Adds xp unscaled, ignoring direct and passion, and charges a flat 5000 per level, unlike
        /// the game, which scales learning by passion and raises the cost as levels go up.
        /// </summary>
        public void Learn(float xp, bool direct)
        {
            this.xp += xp;
            while (this.xp >= XpPerLevel && levelInt < 20)
            {
                this.xp -= XpPerLevel;
                levelInt++;
            }
        }
    }

    public class Pawn_SkillTracker
    {
        public List<SkillRecord> skills = new List<SkillRecord>();
        public SkillRecord GetSkill(SkillDef def) => skills.Find(s => s.def == def);
        public void Learn(SkillDef def, float xp) => GetSkill(def).Learn(xp, false);
    }

    public class Pawn_StoryTracker { public TraitSet traits = new TraitSet(); }
    public class TraitSet
    {
        public List<TraitDef> allTraits = new List<TraitDef>();
        public bool HasTrait(TraitDef def) => allTraits.Contains(def);
    }

    public class Pawn_NeedsTracker { public Need_Mood mood = new Need_Mood(); }
    public class Need_Mood { public ThoughtHandler thoughts = new ThoughtHandler(); }
    public class ThoughtHandler { public MemoryThoughtHandler memories = new MemoryThoughtHandler(); }
    public class MemoryThoughtHandler
    {
        public List<ThoughtDef> Memories = new List<ThoughtDef>();
        public void TryGainMemory(ThoughtDef def, Pawn otherPawn) => Memories.Add(def);
    }

    public class TraitDef : Def { public static TraitDef Named(string defName) => Named<TraitDef>(defName); }
    public class ThoughtDef : Def
    {
        public static ThoughtDef Named(string defName) => Named<ThoughtDef>(defName);
        public ThoughtWorker Worker => (ThoughtWorker)MakeWorker();
    }
    public class IncidentDef : Def { public IncidentWorker Worker => (IncidentWorker)MakeWorker(); }
    public class InteractionDef : Def { public InteractionWorker Worker => (InteractionWorker)MakeWorker(); }
    public class LetterDef { }
    public static class LetterDefOf { public static LetterDef Good = new LetterDef(); }
    public class RulePackDef { }
    public class IncidentParms { }

    public abstract class IncidentWorker { public abstract bool TryExecute(IncidentParms parms); }

    public abstract class InteractionWorker
    {
        public abstract float RandomSelectionWeight(Pawn initiator, Pawn recipient);
        public abstract void Interacted(Pawn initiator, Pawn recipient, List<RulePackDef> extraSentencePacks);
    }

    public abstract class ThoughtWorker
    {
        protected abstract ThoughtState CurrentStateInternal(Pawn p);
        public ThoughtState CurrentState(Pawn p) => CurrentStateInternal(p);
    }

    public struct ThoughtState
    {
        public int StageIndex;
        public static ThoughtState ActiveAtStage(int stageIndex) => new ThoughtState { StageIndex = stageIndex };
    }

    public class JobDriver_LayDown : JobDriver { }
    public class JobDriver_DoBill : JobDriver { }
    public class JobDriver_Mine : JobDriver { }
    public class JobDriver_ConstructFinishFrame : JobDriver { }
    public class JobDriver_ViewArt : JobDriver { }
    public class JobDriver_WatchTelevision : JobDriver { }
    public class JobDriver_VisitJoyThing : JobDriver { }
}
