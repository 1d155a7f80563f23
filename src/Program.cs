/*
 * Runs a console card game between the player and an AI, who lay cards from the front of their
 * hands onto a shared pile until a face card or ace makes the other side owe a set number of
 * cards. Main builds and deals a 52-card deck, then loops rounds of two phases: a normal phase
 * that alternates PlayerPlay and RobotPlay, then a penalty phase driven by playerTurnSuit and
 * robotTurnSuit. After each card, getValue decides whether a debt starts. All state lives in
 * static lists shared by every method: centre is the pile, whose last element is its top card, and
 * each side has a hand plus a won pile that refills the hand once it empties. Play goes on until
 * one side has no cards at all, and then GameOver reports the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;





namespace Bataille_Corse
{
    class Program
    {

       /// <summary>
       /// Before dealing this holds the full deck; afterwards its last element is the top card,
       /// which Main and the pick-up screens read.
       /// </summary>
       public static List<Carte> centre = new List<Carte>() ;// the pot of cards (when the player give-up)
       public static List<Carte> myCards = new List<Carte>();// Cards of the player  
       public static List<Carte> herCards = new List<Carte>() ;//Cards of the AI 
       /// <summary>
       /// A won pile moves into the hand, in the order it was taken, only when the hand is empty.
       /// </summary>
       public static List<Carte> myDiscard = new List<Carte>();//Cards that the player won 
       public static List<Carte> herDiscard = new List<Carte>() ;//Cards that the AI won 
        /// <summary>
        /// Cards the player still owes after the AI laid a face card or ace, from 1 to 4 as
        /// getValue gives it; 0 means no debt.
        /// </summary>
        public static int playerTurnSuit = 0;
        /// <summary>
        /// Cards the AI owes after the player's face card or ace.
        /// </summary>
        public static int robotTurnSuit = 0;
        static void Main(string[] args)
        {
            // UTF-8 is needed for the suit symbols and the box-drawing characters.
            Console.OutputEncoding = Encoding.UTF8;
            Random random = new Random();
            Console.BackgroundColor = ConsoleColor.DarkGreen;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.Clear();
            Console.SetWindowSize(74,23);

     
            var whatTurn = true;//yes, that's clear! it has for function to know if it's the AI turn to play or not 
            // Every value is padded to five characters, so card faces stay seven wide, and
            // getValue matches these exact strings.
            var Valuetem = new string[13] { "   As", "    2", "    3", "    4", "    5", "    6", "    7", "    8", "    9", "   10", "Valet", " Dame", " Rois" };
            var Colortem = new string[4] { "♠", "♣", "♦", "♥" };

            for (var valueIndex = 0; valueIndex < Valuetem.Length; valueIndex++) {
                for (var colorIndex = 0; colorIndex < Colortem.Length; colorIndex++) {

                    centre.Add(new Carte(Valuetem[valueIndex], Colortem[colorIndex]));//Create a whole deck of card 

                }
            }

           // Each pass deals one random card to the player, then one to the AI; 52 cards leave
           // each side with 26 and centre empty.
           while (centre.Count != 0) {
                var cardIndex = random.Next(centre.Count);
                myCards.Add(centre[cardIndex]);
                centre.RemoveAt(cardIndex); // give half of it to the player 
                cardIndex = random.Next(centre.Count);
                herCards.Add(centre[cardIndex]);
                centre.RemoveAt(cardIndex);//give the rest to the AI 
            }
           
            

           

            // One pass is one round, a normal phase then a penalty phase, repeated while both
            // sides still hold cards.
            do
            {
                Console.BackgroundColor = ConsoleColor.DarkYellow;

                Menu();
                Console.BackgroundColor = ConsoleColor.DarkGreen;
                while (myCards.Count + myDiscard.Count != 0 && herCards.Count + herDiscard.Count != 0)
                {

                   if (whatTurn) {//IT'S THE PLAYER TURN !!! 

                     PlayerPlay();
                            // A face card or ace gives the AI a debt and leaves whatTurn on the
                            // player; any other card passes the turn.
                            if (getValue(centre[centre.Count -1].getvalue()) > 0)
                            {
                                robotTurnSuit = getValue(centre[centre.Count - 1].getvalue());
                            }
                            else {
                                whatTurn = false;
                            }
                     }
                       else if (!whatTurn)//IT'S THE AI TURN !!! 
                        {
                        
                           RobotPlay();
                            if (getValue(centre[centre.Count -1].getvalue()) > 0)
                            {
                                playerTurnSuit = getValue(centre[centre.Count - 1].getvalue());
                            }
                            else {
                                whatTurn = true;
                            }

                    }
                     // The normal phase ends once the top card is a face card or ace; whatTurn
                     // stays on the side that laid it, so that side opens the next round.
                     if (getValue(centre[centre.Count - 1].getvalue()) != 0) break; 
                    }
                Console.BackgroundColor = ConsoleColor.DarkCyan;
                Console.Clear();

                // Penalty phase. The side that owes cards lays up to the stored count. A new face
                // card moves the debt to the other side. Running out without one gives the pile to
                // the opponent. A side that owes cards and has none left, in hand or won, has lost.
                do {


                    while (playerTurnSuit > 0 && myCards.Count + myDiscard.Count != 0){


                       
                        // The count drops before the card is laid: owing 3 shows Pli 3, 2, 1, and
                        // the pickup follows the third card if none is a face card.
                        playerTurnSuit--;
                        PlayerPlay();

                         // A face card or ace moves the debt to the AI; zeroing playerTurnSuit
                         // ends this loop so the AI's loop runs next.
                         if (getValue(centre[centre.Count - 1].getvalue()) > 0)
                            {
                                robotTurnSuit = getValue(centre[centre.Count - 1].getvalue());
                                playerTurnSuit = 0;

                            }else if (playerTurnSuit == 0)
                        {
                            // The AI laid the face card behind this debt, so it takes the pile.
                            RobotPickedUp();
                        }

                    }

                     // If the AI answers with its own face card or ace, playerTurnSuit becomes
                     // positive and the enclosing do runs the player's loop again.
                     while (robotTurnSuit > 0 && herCards.Count + herDiscard.Count != 0){


                        
                        robotTurnSuit--;
                        RobotPlay();

                         if (getValue(centre[centre.Count - 1].getvalue()) > 0)
                            {
                                playerTurnSuit = getValue(centre[centre.Count - 1].getvalue());
                                robotTurnSuit = 0;

                            }else if(robotTurnSuit == 0) {

                                // The player laid the face card behind this debt, so the player
                                // takes the pile.
                                PlayerPickedUp();
                            }

                    }



                }while (playerTurnSuit > 0 && myCards.Count + myDiscard.Count != 0);



            }while (myCards.Count + myDiscard.Count != 0  && herCards.Count + herDiscard.Count != 0);

            GameOver();
            Console.ReadLine();

        }




        /// <summary>
        /// Shows both sides face down with hand sizes only, not won piles, then waits for Enter.
        /// </summary>
        public static void Menu()
        {
            Console.Clear();
            Console.WriteLine("Adversaire (" + herCards.Count + " Cartes)\n");
            WriteCard();//cartes caché
            Console.WriteLine("\nTirez\n");
            WriteCard();//cartes caché
            Console.WriteLine("\nVous (" + myCards.Count + " Cartes)");
            Console.ReadLine();
        }








        /// <summary>
        /// Moves the front card of the hand to the end of centre, where Main reads it as the top
        /// card, then shows it and waits for Enter.
        /// </summary>
        public static void PlayerPlay()
        {
            Console.Clear();
            // An empty hand takes up the won pile. Main calls this only while the player has a card.
            if (myCards.Count == 0) { myCards.AddRange(myDiscard); myDiscard.Clear(); }
            centre.Add(myCards[0]);
            myCards.RemoveAt(0);           
            Console.WriteLine("Adversaire (" + herCards.Count + " Cartes)\n\n\n\n\n\n");
            Console.WriteLine("\t   Pli " + (playerTurnSuit + 1));
            WriteCard(centre[centre.Count - 1]);
            Console.WriteLine("      (" + centre.Count + " Cartes) (+1)\n\n\n\n");
            Console.Write("Vous (" + myCards.Count + " Cartes) (-1)");
            Console.ReadLine();
        }
        public static void RobotPlay()
        {
            Console.Clear();
            if (herCards.Count == 0) { herCards.AddRange(herDiscard); herDiscard.Clear(); }
            centre.Add(herCards[0]);
            herCards.RemoveAt(0);
            Console.WriteLine("Adversaire (" + herCards.Count + " Cartes) (-1)\n\n\n\n");
            Console.WriteLine("\t   Pli " + (robotTurnSuit + 1));
            WriteCard(centre[centre.Count - 1]);
            Console.WriteLine("      (" + centre.Count + " Cartes) (+1) \n\n\n\n\n\n");
            Console.Write("Vous (" + myCards.Count   + " Cartes)");
            Console.ReadLine();
        }
       



        /// <summary>
        /// Says which side won, with the cards it holds in hand and in its won pile.
        /// </summary>
        public static void GameOver()
        {
            Console.Clear();
            // The game ends only when one side's total is zero, so a nonzero player total means
            // the player won.
            if (myCards.Count + myDiscard.Count != 0)
            {
                Console.WriteLine("Vous avez gagné (" + (myCards.Count + myDiscard.Count) + " Cartes)");
            }
            else {
                Console.WriteLine("L'adversaire a gagné (" + (herCards.Count + herDiscard.Count) + " Cartes)");
            }

        }

        public static void PlayerPickedUp()// how the player picks up the pile 
        {
            Console.Clear();
            // Counts print before the pile moves, so (+N) is the pile size; the picture shows the
            // pile's top card.
            Console.Write("Adversaire (" + (herCards.Count + herDiscard.Count) + " cartes)\n\n\n\n\n\n\n\n\t ╔───────╗\n\t │ " + centre[centre.Count - 1].getvalue() + " │\n\t │       │\n\t↓│   " + centre[centre.Count - 1].getcolor() + "   │↓\n\t │       ├─╗\n\t │       │◘│\n\t ╚┬┬─────╝•│\n\t  ││◘•◘•◘•◘│\n\t  ││•◘•◘•◘•│\n\t  ╚│◘•◘•◘•◘│\n\t   ╚───────╝\n\nVous (" + (myCards.Count + myDiscard.Count) + " Cartes) (+" + centre.Count + ")");
            // Appended behind earlier winnings, which reach the hand only once it is empty.
            myDiscard.AddRange(centre);
            centre.Clear();
            // Enter must be pressed twice to leave this screen.
            Console.ReadLine(); Console.ReadLine();
        }

        public static void RobotPickedUp()// how the AI picks up the pile 
        {
            Console.Clear();
            Console.Write("Adversaire (" + (herCards.Count + herDiscard.Count) + " cartes) (+" + centre.Count + ")\n\n\t   ╔───────╗\n\t  ╔┤◘•◘•◘•◘│\n\t  ││•◘•◘•◘•│\n\t  ││◘•◘•◘•◘│\n\t ╔┴┴─────╗•│\n\t │ " + centre[centre.Count - 1].getvalue() + " │◘│\n\t │       ├─╝\n\t↑│   " + centre[centre.Count - 1].getcolor() + "   │↑\n\t │       │\n\t │       │\n\t ╚───────╝\n\n\n\n\n\n\n\nVous (" + (myCards.Count + myDiscard.Count) + " Cartes)");
            herDiscard.AddRange(centre);
            centre.Clear();
            Console.ReadLine(); Console.ReadLine();
        }






        public static void WriteCard()// write a card hidden
        {

            var BaseColor = Console.ForegroundColor;
            
            // Row i prints Textemp[i] and then BorderTem[i]; the empty first entry lets the top
            // edge open the card, and each later border piece closes one row and opens the next.
            var Textemp = new string[6] { "", "◘•◘•◘•◘", "•◘•◘•◘•", "◘•◘•◘•◘", "•◘•◘•◘•", "◘•◘•◘•◘" };
            var BorderTem = new string[6] { "\t ╔───────╗\n\t │", "│\n\t │", "│\n\t │", "│\n\t │", "│\n\t │", "│\n\t ╚───────╝\n" };

            Console.ForegroundColor = ConsoleColor.Black;

            for (var line = 0; line < Textemp.Length; line++)
            {

               Console.ForegroundColor = ConsoleColor.DarkRed;
                Console.Write(Textemp[line]);
                Console.ForegroundColor = ConsoleColor.Black;
                Console.Write(BorderTem[line]);
            }
            Console.ForegroundColor = BaseColor;


        }
        public static void WriteCard(Carte card)// write a card whit her value and her color 
        {

            var BaseColor = Console.ForegroundColor;
            var BackGroundBase = Console.BackgroundColor;
            var Color = ConsoleColor.Black;
            // Diamonds and hearts print red, spades and clubs black.
            if (card.getcolor() == "♦" || card.getcolor() == "♥") { Color = ConsoleColor.Red; }
            // A five-character value plus a space on each side makes seven, the width of the
            // frame's top edge.
            var Textemp = new string[6] { "", " " + card.getvalue() + " " , "       ", "   " + card.getcolor() + "   ", "       ", "       " };
            var BorderTem = new string[6] { "\t ╔───────╗\n\t │", "│\n\t │", "│\n\t │", "│\n\t │", "│\n\t │", "│\n\t ╚───────╝\n" };

            Console.ForegroundColor = ConsoleColor.Black;

            for (var line = 0; line < Textemp.Length; line++)
            {

                Console.ForegroundColor = Color;
                Console.BackgroundColor = ConsoleColor.White;
                Console.Write(Textemp[line]);
                // The background is restored before each border piece, so only the card's inside
                // is white.
                Console.BackgroundColor = BackGroundBase;
                Console.ForegroundColor = ConsoleColor.Black;
                Console.Write(BorderTem[line]);
            }

            Console.ForegroundColor = BaseColor;
        }



        /// <summary>
        /// Matching is exact on Main's padded strings; any other text falls to the default 0.
        /// </summary>
        public static int getValue(String value)//get the value of a color car (1 for valet, 2 for the Dame 3 for the King, 4 for the AS)
        {

            switch (value)
            {

                case "    2":
                    return 0;
                case "    3":
                    return 0;
                case "    4":
                    return 0;
                case "    5":
                    return 0;
                case "    6":
                    return 0;
                case "    7":
                    return 0;
                case "    8":
                    return 0;
                case "    9":
                    return 0;
                case "   10":
                    return 0;
                case "Valet":
                    return 1;
                case " Dame":
                    return 2;
                case " Rois":
                    return 3;
                case "   As":
                    return 4;
                default:
                    return 0;
            }

        }
    }
}
