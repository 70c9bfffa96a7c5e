/*
 * Holds a player's display name, running score and an AI flag; the score starts at zero and is
 * either added to through addPoints or overwritten through Points.
 */
using System;

	public class Player {
			private int points;		
			private String name;
			private bool aiPlayer;
		
			/// <summary>
			/// The constructors chain down, so a bare Player gets the placeholder name, zero points
			/// and no AI.
			/// </summary>
			public Player() : this("< name >") {
			}
			
			public Player(String name) : this(name, false) {
			}
			
			public Player(String name, bool AIPlayer) {
				this.name = name;
				this.aiPlayer = AIPlayer;
				this.points = 0;
			}
			
			
			
			#region Properties
	
			public int Points {
				get { return this.points; }
				set { this.points = value; }
			}
			
			public String Name {
				get { return this.name; }
				set { this.name = value; }
			}
		
			public bool AIPlayer {
				get { return this.aiPlayer; }
				set { this.aiPlayer = value; }
			}
			#endregion
			
			
			public void addPoints(int _points) {
				this.points+=_points;
			}
			
			/// <summary>
			/// Only the name is returned, so two players with the same name print alike.
			/// </summary>
			public override string ToString () {
					return this.name;
			}

			
				
}
