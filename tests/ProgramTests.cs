/*
 * Checks the card game two ways: by running the built program once in its own process and reading
 * every screen it prints, and by calling its play methods directly on hands set up in the test.
 * The out-of-process game is started lazily and shared, so every test reading Game.Value sees the
 * same single run. Deal rewrites the program's static hands, won piles, centre and turn counters,
 * and Screen captures what one play call prints, so a test calls Deal before Screen to keep
 * earlier state out. Screens are told apart only by text patterns in the output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Bataille_Corse.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// One whole game of the built program, run under Mono and fed Enter presses, cut into its
        /// screens: each screen but the game over one starts with "Adversaire (".
        /// </summary>
        static readonly Lazy<string[]> Game = new Lazy<string[]>(() =>
        {
            // The assembly path is quoted so a path with spaces stays one argument to mono.
            var start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            using (var game = Process.Start(start))
            {
                var output = game.StandardOutput.ReadToEndAsync();
                // Enter is written endlessly on a background task so the game never waits for
                // input; once the process exits, the write throws and the catch ends the loop.
                Task.Run(() => { try { while (true) game.StandardInput.WriteLine(); } catch (Exception) { } });
                // A game still running after 60 seconds is killed so the run cannot hang, and is
                // then reported as a failure.
                var ended = game.WaitForExit(60000);
                if (!ended) game.Kill();
                Assert.True(ended, "the game does not end");
                Assert.Equal(0, game.ExitCode);
                var text = output.Result;
                // Text before the first "Adversaire (" is dropped and the split removes the
                // marker, so each screen begins with the rest of the opponent's header, such as
                // "26 Cartes)".
                return text.Substring(text.IndexOf("Adversaire (")).Split(new[] { "Adversaire (" }, StringSplitOptions.RemoveEmptyEntries);
            }
        });

        static string Other(string side) => side == "Vous" ? "Adversaire" : "Vous";

        /// <summary>
        /// Either arrow marks the screen on which a side takes up the centre pile.
        /// </summary>
        static bool PickedUp(string screen) => screen.Contains("↓") || screen.Contains("↑");

        /// <summary>
        /// Reads the first "(N Cartes) (+1)", the centre pile after a lay: "(7 Cartes) (+1)" gives
        /// 7; with no match, int.Parse of the empty group throws.
        /// </summary>
        static int Pile(string playScreen) => int.Parse(Regex.Match(playScreen, @"\((\d+) Cartes\) \(\+1\)").Groups[1].Value);

        static string Screen(Action play)
        {
            var screen = new StringWriter();
            // Console output and input are swapped and not restored; the two newlines give one
            // play up to two lines to read.
            Console.SetOut(screen);
            Console.SetIn(new StringReader("\n\n"));
            play();
            return screen.ToString();
        }

        static void Deal(string[] mine, string[] myWon, string[] hers, string[] herWon)
        {
            Program.centre.Clear();
            // Both turn counters go back to 0 with the centre emptied, so each dealt test starts
            // fresh.
            Program.playerTurnSuit = Program.robotTurnSuit = 0;
            foreach (var (cards, values) in new[] { (Program.myCards, mine), (Program.myDiscard, myWon), (Program.herCards, hers), (Program.herDiscard, herWon) })
            {
                cards.Clear();
                // Every card is a diamond; values are five-character strings padded like the
                // program's faces, such as "    7".
                cards.AddRange(values.Select(value => new Carte(value, "♦")));
            }
        }

        [Fact]
        public void TheGameOpensOnTwoHiddenHandsOf26Cards()
        {
            var opening = Game.Value[0];
            Assert.StartsWith("26 Cartes)", opening);
            Assert.Contains("Tirez", opening);
            Assert.Contains("Vous (26 Cartes)", opening);
            Assert.Equal(6, Regex.Matches(opening, "◘•◘•◘•◘").Count);
        }

        [Fact]
        public void LayingShowsTheTopCardOfTheHandFaceUp()
        {
            // Index 0 is the top of the hand: the 7 is laid and the Dame stays.
            Deal(new[] { "    7", " Dame" }, new string[0], new[] { "Valet" }, new string[0]);
            var screen = Screen(Program.PlayerPlay);
            Assert.Contains("Pli 1", screen);
            Assert.Contains("│     7 │", screen);
            Assert.Contains("│   ♦   │", screen);
            Assert.Contains("(1 Cartes) (+1)", screen);
            Assert.Contains("Vous (1 Cartes) (-1)", screen);
            Assert.Equal("    7", Program.centre.Last().getvalue());
            Assert.Equal(" Dame", Program.myCards.Single().getvalue());
        }

        [Fact]
        public void AnEmptyHandTakesUpItsWonCardsAndPlaysOn()
        {
            // With both hands empty, each side takes up its won cards in order and lays the first:
            // 2 and 4 reach the centre, 3 and 5 stay in hand.
            Deal(new string[0], new[] { "    2", "    3" }, new string[0], new[] { "    4", "    5" });
            Screen(Program.PlayerPlay);
            Screen(Program.RobotPlay);
            Assert.Equal(new[] { "    2", "    4" }, Program.centre.Select(card => card.getvalue()));
            Assert.Equal("    3", Program.myCards.Single().getvalue());
            Assert.Equal("    5", Program.herCards.Single().getvalue());
            Assert.Empty(Program.myDiscard);
            Assert.Empty(Program.herDiscard);
        }

        /// <summary>
        /// Walks every screen of the game: a number card passes the turn; a face card or ace makes
        /// the other side owe 1 to 4 cards ("Pli" counts them down); a face card in reply passes
        /// the debt back; a debt laid in full makes the side of the last face card take the pile.
        /// </summary>
        [Fact]
        public void EveryCardFollowsTheTurnAndChallengeRules()
        {
            var faces = new[] { "Valet", " Dame", " Rois", "   As" };
            string turn = null, debtor = null, taker = null, faceSide = null;
            int owed = 0, pile = 0;
            foreach (var screen in Game.Value.Skip(1))
            {
                // A "Tirez" screen may only appear with no debt running and no pile waiting to be
                // taken.
                if (screen.Contains("Tirez")) { Assert.Null(debtor); Assert.Null(taker); continue; }
                if (PickedUp(screen))
                {
                    // The pick-up screen draws the pile toward the side that takes it, with (+N) there.
                    Assert.Equal(taker, screen.Contains("↓") ? "Vous" : "Adversaire");
                    // A pile of 5 taken by the opponent must show "^N cartes) (+5)" at the
                    // screen's start.
                    Assert.Matches((taker == "Vous" ? @"Vous \(\d+ Cartes\)" : @"^\d+ cartes\)") + @" \(\+" + pile + @"\)", screen);
                    taker = turn = null;
                    continue;
                }
                // Only the opponent's lay begins the screen with its count and "(-1)"; any other
                // lay is the player's.
                var side = Regex.IsMatch(screen, @"^\d+ Cartes\) \(-1\)") ? "Adversaire" : "Vous";
                Assert.Null(taker);
                // While a debt runs the debtor must lay, else whoever holds the turn; after a
                // pick-up both are null, so either side may lead.
                Assert.Equal(debtor ?? turn ?? side, side);
                // During a debt the shown Pli equals owed, which the post-decrement then lowers.
                Assert.Contains("Pli " + (debtor == null ? 1 : owed--), screen);
                pile = Pile(screen);
                // Index + 1 gives the debt, Valet 1 to As 4, and a number card 0. Example: the
                // opponent lays " Dame", so the player owes 2; a 5 shows Pli 2, a 9 Pli 1, owed
                // reaches 0 and the opponent becomes taker, so the next screen must show "↑".
                var face = Array.IndexOf(faces, Regex.Match(screen, "│ (.{5}) │").Groups[1].Value) + 1;
                if (face > 0) { debtor = Other(side); owed = face; faceSide = side; turn = null; }
                else if (debtor == null) turn = Other(side);
                else if (owed == 0) { taker = faceSide; debtor = null; }
            }
            // The game must not end before a taken pile is shown being picked up.
            Assert.Null(taker);
        }

        [Fact]
        public void TheGameEndsOnTheWinnersScreenHoldingEveryCardOutOfThePile()
        {
            var last = Game.Value.Last();
            var won = Regex.Match(last, @"(Vous avez|L'adversaire a) gagné \((\d+) Cartes\)\s*$");
            Assert.True(won.Success, last);
            // Winner's count plus any pile not yet picked up must be 52, such as 49 won and a pile
            // of 3.
            Assert.Equal(52, int.Parse(won.Groups[2].Value) + (PickedUp(last) ? 0 : Pile(last)));
        }

        [Fact]
        public void GameOverNamesTheSideThatStillHoldsCards()
        {
            // The count covers hand and won cards: 1 + 2 gives 3 here, then 1 + 1 gives 2 for the
            // player.
            Deal(new string[0], new string[0], new[] { "    2" }, new[] { "    3", "    4" });
            Assert.StartsWith("L'adversaire a gagné (3 Cartes)", Screen(Program.GameOver));
            Deal(new[] { "    2" }, new[] { "    3" }, new string[0], new string[0]);
            Assert.StartsWith("Vous avez gagné (2 Cartes)", Screen(Program.GameOver));
        }
    }
}
