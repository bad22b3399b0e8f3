/*
 * Base for the game's phases. It keeps the seating order used for turn rotation, the current
 * player and the waitingForSpecial flag, and leaves the start sequence and drop handling to each
 * phase.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

namespace PiratesNamespace {
	public abstract class Phase {

		public List<Player> playersOrder;

		public Player TurningPlayer;

		public bool waitingForSpecial;

		public Phase() {
			playersOrder = new List<Player>();
		}

		public virtual PhaseType Type {
			get {
				return PhaseType.None;
			}
		}

		public void renewPlayersOrder() {
			playersOrder.Clear();
			foreach (Player player in GameManager.getInstance().Players) {
				playersOrder.Add(player);
			}
		}

		/// <summary>
		/// Both neighbour lookups wrap around the list: with four players, the right of index 3 is
		/// index 0, and the left of index 0 is index 3.
		/// </summary>
		public Player getRightPlayer(Player p) {
			var index = playersOrder.IndexOf(p) + 1;
			if (index == playersOrder.Count) {
				index = 0;
			}
			return playersOrder[index];
		}

		public Player getLeftPlayer(Player p) {
			var index = playersOrder.IndexOf(p) - 1;
			if (index < 0) {
				index = playersOrder.Count - 1;
			}
			return playersOrder[index];
		}

        public void setWaitingForSpecial() {
            waitingForSpecial = true;
        }

		public abstract ActionSequence initSequence();

        public abstract void processDrop(Card c, DropHandler d);

	}
}
