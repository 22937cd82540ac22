/*
 * Runs the mod's workers, loaded from its Defs and Assemblies, against stub colonists and checks
 * their effects. Def.All, Find.Maps and the letter stack are static, so the constructor, which
 * xUnit calls before every test, clears them and reloads the mod. Each test builds colonists with
 * one mining skill through Colonist. It then fires an incident, interaction or thought by def name
 * and reads skill level and XP, mood memories and letters.
 */
using System;
using RimWorld;
using Verse;
using Verse.AI;
using Xunit;

public class InspirationTests
{
    readonly SkillDef mining = new SkillDef { label = "mining", skillLabel = "Mining" };
    readonly Map map = new Map();

    public InspirationTests()
    {
        // Without these clears, defs would pile up across loads, and letters left from earlier
        // tests would break the Single and Empty checks.
        Def.All.Clear();
        Find.Maps.Clear();
        Find.LetterStack.letters.Clear();
        // The folder four levels above the test binary must hold the mod's Assemblies and Defs
        // folders.
        Def.LoadMod(AppContext.BaseDirectory + "../../../..");
        Find.Maps.Add(map);
    }

    Pawn Colonist(int level, JobDriver driver = null)
    {
        Pawn p = new Pawn { Name = "Ann" };
        p.skills.skills.Add(new SkillRecord { def = mining, levelInt = level });
        p.jobs.curDriver = driver;
        map.mapPawns.FreeColonists.Add(p);
        return p;
    }

    /// <summary>
    /// Through the stub, Worker builds a fresh worker on each access, so no worker state carries
    /// over between calls.
    /// </summary>
    static bool Fire(string incident) => Def.Named<IncidentDef>(incident).Worker.TryExecute(new IncidentParms());

    [Fact]
    public void DreamGivesLyingColonist200XpMemoryAndLetter()
    {
        Pawn p = Colonist(5, new JobDriver_LayDown());
        Assert.True(Fire("DreamInspiration"));
        Assert.Equal(200f, p.skills.skills[0].xp);
        Assert.Contains(ThoughtDef.Named("InspiringDream"), p.needs.mood.thoughts.memories.Memories);
        Assert.Contains("Ann had an inspiring dream. The skill mining", Assert.Single(Find.LetterStack.letters));
    }

    [Theory]
    [InlineData(5, false, false)]
    [InlineData(20, true, false)]
    [InlineData(5, true, true)]
    public void DreamChangesNothingForOtherColonists(int level, bool lying, bool stranger)
    {
        Pawn p = Colonist(level, lying ? new JobDriver_LayDown() : null);
        // A totally disabled skill with its own def sits beside mining; skills[0] stays the mining
        // record that the assertions read.
        p.skills.skills.Add(new SkillRecord { def = new SkillDef(), TotallyDisabled = true });
        if (stranger)
            p.Faction = new Faction();
        Assert.False(Fire("DreamInspiration"));
        Assert.Equal(0f, p.skills.skills[0].xp);
        Assert.Empty(p.needs.mood.thoughts.memories.Memories);
        Assert.Empty(Find.LetterStack.letters);
    }

    /// <summary>
    /// Traced with the stub's flat 5000 XP per level: ending at 6 with 0 left means 5000 XP was
    /// granted, and ending at 13 with 2500 left means 7500.
    /// </summary>
    [Theory]
    [InlineData(5, 6, 0f)]
    [InlineData(12, 13, 2500f)]
    public void SkillInspirationRaisesColonistAtWork(int level, int newLevel, float xp)
    {
        SkillRecord skill = Colonist(level, new JobDriver_Mine()).skills.skills[0];
        Assert.True(Fire("SkillInspiration"));
        Assert.Equal(newLevel, skill.levelInt);
        Assert.Equal(xp, skill.xp);
        Assert.Equal("Inspiration: Ann was inspired in Mining.", Assert.Single(Find.LetterStack.letters));
    }

    [Fact]
    public void SkillInspirationFailsAwayFromWork()
    {
        SkillRecord skill = Colonist(5, new JobDriver_LayDown()).skills.skills[0];
        Assert.False(Fire("SkillInspiration"));
        Assert.Equal(5, skill.levelInt);
        Assert.Empty(Find.LetterStack.letters);
    }

    [Fact]
    public void InspireWeightFollowsTrait()
    {
        InteractionWorker inspire = Def.Named<InteractionDef>("Inspire").Worker;
        Pawn p = Colonist(5);
        Assert.Equal(0f, inspire.RandomSelectionWeight(p, p));
        p.story.traits.allTraits.Add(TraitDef.Named("InspirationialInsp"));
        Assert.Equal(0.2f, inspire.RandomSelectionWeight(p, p));
    }

    /// <summary>
    /// The recipient gains 500 XP when the initiator is level 11 or has a Minor passion. It gains
    /// nothing from a level 3 initiator without passion, or when its own skill is totally disabled.
    /// </summary>
    [Theory]
    [InlineData(11, Passion.None, false, 500f)]
    [InlineData(3, Passion.Minor, false, 500f)]
    [InlineData(3, Passion.None, false, 0f)]
    [InlineData(11, Passion.None, true, 0f)]
    public void InspireTeachesInitiatorsSkill(int level, Passion passion, bool disabled, float xp)
    {
        Pawn initiator = Colonist(level);
        initiator.skills.skills[0].passion = passion;
        Pawn recipient = Colonist(0);
        recipient.skills.skills[0].TotallyDisabled = disabled;
        Def.Named<InteractionDef>("Inspire").Worker.Interacted(initiator, recipient, null);
        Assert.Equal(xp, recipient.skills.skills[0].xp);
    }

    [Fact]
    public void InspiringDreamIsAtStageZero()
    {
        Assert.Equal(0, ThoughtDef.Named("InspiringDream").Worker.CurrentState(Colonist(5)).StageIndex);
    }
}
