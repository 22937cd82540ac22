/*
 * Adds a social interaction that only initiators with the InspirationialInsp trait can start, at
 * weight 0.2. When it happens, the initiator's stronger skills, meaning level above 10 or any
 * passion, pass 500 xp in one random skill to the recipient.
 */
using RimWorld;
using System.Collections.Generic;
using Verse;

namespace Inspiration
{
    class InteractionWorker_Inspire : InteractionWorker
    {
        public override float RandomSelectionWeight(Pawn initiator, Pawn recipient)
        {
            if (initiator.story.traits.HasTrait(TraitDef.Named("InspirationialInsp"))) // InspirationialInsp - Inspirational Insipiration
            {
                return 0.2f;
            }
            return 0.0f;
        }

        public override void Interacted(Pawn initiator, Pawn recipient, List<RulePackDef> extraSentencePacks)
        {
            List<SkillRecord> mainSkills = initiator.skills.skills.FindAll(eachSkill => eachSkill.levelInt > 10 || eachSkill.passion.Equals(Passion.Minor) || eachSkill.passion.Equals(Passion.Major));
            SkillRecord chosenSkill = mainSkills.RandomElement(); // initiator's main skill
            // This guard ends the interaction when no skill was picked, such as when the initiator
            // has no qualifying skill.
            if (chosenSkill == null)
            {
                return;
            }

            // The recipient is skipped if that skill is totally disabled for them.
            if (!recipient.skills.GetSkill(chosenSkill.def).TotallyDisabled)
            {
                recipient.skills.Learn(chosenSkill.def, 500f); // gain 500 xp
                Log.Message(chosenSkill.def.label + " for " + recipient);
            }
        }
    }
}
