using UnityEngine;
namespace PiratesNamespace.AI
{
    public abstract class CardEvaluator
    {
        protected AI ai;

        public abstract int EvaluateCard(PlayerData player, CardData card);
        /// <summary>
        /// this method calculates score of card taking for player (bonus for captains)
        /// </summary>
        public abstract int CalculateBenefitForTakingCard(PlayerData currentPlayer, CardData card);
        public void Init(AI ai)
        {
            this.ai = ai;
        }
    }
}
