/*
 * Collects a four-button sequence in which the two players take turns: slots 0 and 3 come from the
 * round's first player and slots 1 and 2 from the other. BeginRitualPhase resets the state and
 * starts PhaseOne, which polls that player's keys every frame. A press goes to SetCurrentInput,
 * which stops the polling coroutine, records the button and raises updatePhase. Update then sees
 * that updatePhase differs from currentPhase and starts the coroutine for the next slot. After the
 * fourth slot, the finished InputSequence goes to MainSystem.PickPhaseEnded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buttons a player can press. Other fills slots not yet chosen, and WeatherHandler does not count
/// it.
/// </summary>
public enum ButtonInput 
{
    X,
    Y,
    B, 
    A,
    Other
}

public class InputHandler : MonoBehaviour
{
    /// <summary>
    /// Receives the completed sequence once slot 3 is filled.
    /// </summary>
    public MainSystem main;

    /// <summary>
    /// Rune displays for the four sequence slots; any entries past index 3 get rune 6 when a phase
    /// begins.
    /// </summary>
    public RuneController[] inputs;
    /// <summary>
    /// BeginRitualPhase replaces this with a fresh all-Other sequence, so the object already passed
    /// to MainSystem is not written to by the next round.
    /// </summary>
    public InputSequence currentInput = new InputSequence();

    public bool isAcceptingInput;
    /// <summary>
    /// True when player 1 fills slots 0 and 3; false gives those slots to player 2.
    /// </summary>
    public bool firstPlayer = true;
    public bool inputReady;
    /// <summary>
    /// The slot whose polling coroutine is running. Update starts a new coroutine whenever this
    /// falls behind updatePhase.
    /// </summary>
    int currentPhase;

    /// <summary>
    /// The next slot to fill, from 0 to 3, and then 4 once the sequence is complete.
    /// SetCurrentInput ignores presses aimed at any other slot.
    /// </summary>
    int updatePhase;

    /// <summary>
    /// Even rounds start with player 1 and odd rounds with player 2, so the first player
    /// alternates: round 0 gives player 1 and round 3 gives player 2.
    /// </summary>
    public void DetermineFirstPlayerForRound(int round)
    {
        if (round % 2 > 0)
            firstPlayer = false;
        else
            firstPlayer = true;
    }

    public void BeginRitualPhase()
    {
        // Both counters start equal at 0, so Update launches nothing until the first press;
        // PhaseOne is started directly at the end.
        currentPhase = 0;
        updatePhase = 0;
        currentInput = new InputSequence();

        // Rune 0 always marks player 1's slots and rune 1 player 2's. With firstPlayer true, slots
        // 0 and 3 get rune 0; otherwise slots 1 and 2 do.
        for (int i = 0; i < inputs.Length; i++)
        {
            if (firstPlayer)
            {
                switch (i)
                {
                    case 0:
                        inputs[i].SetRune(0);
                        break;
                    case 1:
                        inputs[i].SetRune(1);
                        break;
                    case 2:
                        inputs[i].SetRune(1);
                        break;
                    case 3:
                        inputs[i].SetRune(0);
                        break;
                    default:
                        inputs[i].SetRune(6);
                        break;
                }
            }
            else
            {
                switch (i)
                {
                    case 0:
                        inputs[i].SetRune(1);
                        break;
                    case 1:
                        inputs[i].SetRune(0);
                        break;
                    case 2:
                        inputs[i].SetRune(0);
                        break;
                    case 3:
                        inputs[i].SetRune(1);
                        break;
                    default:
                        inputs[i].SetRune(6);
                        break;
                }
            }
        }

        StartCoroutine(PhaseOne());
    }

    void SetCurrentInput(ButtonInput input, int x)
    {
        //input is button input
        //x is position in input sequence

        if (x != updatePhase) //A second button pressed in the same frame finds its slot already filled
            return;

        // Ends the polling for this slot before anything else, even when the press is rejected,
        // and Update restarts polling as needed. This stops every coroutine on this component.
        StopAllCoroutines();

        // A rejected repeat leaves the slot unfilled and puts currentPhase one behind, so Update
        // restarts the same phase. With updatePhase 2, currentPhase drops to 1, Update sees 2 != 1
        // and starts PhaseThree again.
        if (x == 2 && currentInput.input[1].Equals(input)) //Can't copy the second input on the third input
            currentPhase--;

        else if (x == 3 && currentInput.input[0].Equals(input)) //Can't copy the first input on the fourth input
            currentPhase--;

        else
        {
            // Records the press and shows its rune. Raising updatePhase makes the next Update
            // start the coroutine for slot x + 1.
            currentInput.input[x] = input;
            SetRuneImages(x, input);
            updatePhase++;

            if (x == 3)
            {
                // Setting currentPhase to 4 stops Update from starting any coroutine once the
                // sequence is complete.
                currentPhase = updatePhase;
                main.PickPhaseEnded(currentInput);
            }
        }
    }

    /// <summary>
    /// Maps the pressed button to the rune shown in slot x: A to 3, B to 4, X to 5, and Y or Other
    /// to 2.
    /// </summary>
    void SetRuneImages(int x, ButtonInput input)
    {
        if (input.Equals(ButtonInput.A))
            inputs[x].SetRune(3);

        else if (input.Equals(ButtonInput.B))
            inputs[x].SetRune(4);

        else if (input.Equals(ButtonInput.X))
            inputs[x].SetRune(5);

        else
            inputs[x].SetRune(2);
    }

    /// <summary>
    /// Handles the hand-off between slots. Each press that fills a slot leaves updatePhase one
    /// ahead of currentPhase, and the next frame starts the matching phase coroutine and brings
    /// currentPhase level. Values 0 and 4 start nothing here, because only BeginRitualPhase starts
    /// PhaseOne.
    /// </summary>
    void Update()
    {
        if (updatePhase != currentPhase)
        {
            if (updatePhase == 1)
            {
                StartCoroutine(PhaseTwo());
                currentPhase = updatePhase;
            }
            else if (updatePhase == 2)
            {
                StartCoroutine(PhaseThree());
                currentPhase = updatePhase;
            }
            else if (updatePhase == 3)
            {
                StartCoroutine(PhaseFour());
                currentPhase = updatePhase;
            }
        }
    }

    /// <summary>
    /// Polls slot 0 for the round's first player every frame. Player 1 uses the Player1 buttons or
    /// W, A, S, D for A, B, X, Y, and player 2 uses the Player2 buttons or the Up, Left, Down,
    /// Right arrows. Each press goes to SetCurrentInput, which stops this coroutine with
    /// StopAllCoroutines.
    /// </summary>
    IEnumerator PhaseOne()
    {
        if (firstPlayer)
        {
            do
            {
                #region Player 1 Input

                if (Input.GetButtonDown("Player1A") || Input.GetKeyDown(KeyCode.W))
                    SetCurrentInput(ButtonInput.A, 0);
                if (Input.GetButtonDown("Player1B") || Input.GetKeyDown(KeyCode.A))
                    SetCurrentInput(ButtonInput.B, 0);
                if (Input.GetButtonDown("Player1X") || Input.GetKeyDown(KeyCode.S))
                    SetCurrentInput(ButtonInput.X, 0);
                if (Input.GetButtonDown("Player1Y") || Input.GetKeyDown(KeyCode.D))
                    SetCurrentInput(ButtonInput.Y, 0);

                #endregion

                // Waits one frame between polls. The loop condition stays true unless every listed
                // button and key goes down in the same frame, so polling normally ends through
                // StopAllCoroutines in SetCurrentInput.
                yield return null;
            } while (!Input.GetButtonDown("Player1A") || !Input.GetKeyDown(KeyCode.W) ||
                          !Input.GetButtonDown("Player1B") || !Input.GetKeyDown(KeyCode.A) ||
                          !Input.GetButtonDown("Player1X") || !Input.GetKeyDown(KeyCode.S) ||
                          !Input.GetButtonDown("Player1Y") || !Input.GetKeyDown(KeyCode.D));
        }
        else
        {
            // The same polling for slot 0 when player 2 goes first.
            do
            {
                #region Player 2 Input

                if (Input.GetButtonDown("Player2A") || Input.GetKeyDown(KeyCode.UpArrow))
                    SetCurrentInput(ButtonInput.A, 0);
                if (Input.GetButtonDown("Player2B") || Input.GetKeyDown(KeyCode.LeftArrow))
                    SetCurrentInput(ButtonInput.B, 0);
                if (Input.GetButtonDown("Player2X") || Input.GetKeyDown(KeyCode.DownArrow))
                    SetCurrentInput(ButtonInput.X, 0);
                if (Input.GetButtonDown("Player2Y") || Input.GetKeyDown(KeyCode.RightArrow))
                    SetCurrentInput(ButtonInput.Y, 0);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player2A") || !Input.GetKeyDown(KeyCode.UpArrow) ||
                          !Input.GetButtonDown("Player2B") || !Input.GetKeyDown(KeyCode.LeftArrow) ||
                          !Input.GetButtonDown("Player2X") || !Input.GetKeyDown(KeyCode.DownArrow) ||
                          !Input.GetButtonDown("Player2Y") || !Input.GetKeyDown(KeyCode.RightArrow));
        }
    }

    /// <summary>
    /// Slot 1 belongs to the player who did not fill slot 0: player 2 when firstPlayer is true,
    /// otherwise player 1. Update starts it once updatePhase reaches 1.
    /// </summary>
    IEnumerator PhaseTwo()
    {
        if (firstPlayer)
        {
            do
            {
                #region Player 2 Input

                if (Input.GetButtonDown("Player2A") || Input.GetKeyDown(KeyCode.UpArrow))
                    SetCurrentInput(ButtonInput.A, 1);
                if (Input.GetButtonDown("Player2B") || Input.GetKeyDown(KeyCode.LeftArrow))
                    SetCurrentInput(ButtonInput.B, 1);
                if (Input.GetButtonDown("Player2X") || Input.GetKeyDown(KeyCode.DownArrow))
                    SetCurrentInput(ButtonInput.X, 1);
                if (Input.GetButtonDown("Player2Y") || Input.GetKeyDown(KeyCode.RightArrow))
                    SetCurrentInput(ButtonInput.Y, 1);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player2A") || !Input.GetKeyDown(KeyCode.UpArrow) ||
                          !Input.GetButtonDown("Player2B") || !Input.GetKeyDown(KeyCode.LeftArrow) ||
                          !Input.GetButtonDown("Player2X") || !Input.GetKeyDown(KeyCode.DownArrow) ||
                          !Input.GetButtonDown("Player2Y") || !Input.GetKeyDown(KeyCode.RightArrow));
        }
        else
        {
            do
            {
                #region Player 1 Input

                if (Input.GetButtonDown("Player1A") || Input.GetKeyDown(KeyCode.W))
                    SetCurrentInput(ButtonInput.A, 1);
                if (Input.GetButtonDown("Player1B") || Input.GetKeyDown(KeyCode.A))
                    SetCurrentInput(ButtonInput.B, 1);
                if (Input.GetButtonDown("Player1X") || Input.GetKeyDown(KeyCode.S))
                    SetCurrentInput(ButtonInput.X, 1);
                if (Input.GetButtonDown("Player1Y") || Input.GetKeyDown(KeyCode.D))
                    SetCurrentInput(ButtonInput.Y, 1);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player1A") || !Input.GetKeyDown(KeyCode.W) ||
                          !Input.GetButtonDown("Player1B") || !Input.GetKeyDown(KeyCode.A) ||
                          !Input.GetButtonDown("Player1X") || !Input.GetKeyDown(KeyCode.S) ||
                          !Input.GetButtonDown("Player1Y") || !Input.GetKeyDown(KeyCode.D));
        }
    }

    /// <summary>
    /// Slot 2 goes to the same player as slot 1, so that player enters twice in a row, and
    /// SetCurrentInput rejects a button equal to slot 1's.
    /// </summary>
    IEnumerator PhaseThree()
    {
        if (firstPlayer)
        {
            do
            {
                #region Player 2 Input

                if (Input.GetButtonDown("Player2A") || Input.GetKeyDown(KeyCode.UpArrow))
                    SetCurrentInput(ButtonInput.A, 2);
                if (Input.GetButtonDown("Player2B") || Input.GetKeyDown(KeyCode.LeftArrow))
                    SetCurrentInput(ButtonInput.B, 2);
                if (Input.GetButtonDown("Player2X") || Input.GetKeyDown(KeyCode.DownArrow))
                    SetCurrentInput(ButtonInput.X, 2);
                if (Input.GetButtonDown("Player2Y") || Input.GetKeyDown(KeyCode.RightArrow))
                    SetCurrentInput(ButtonInput.Y, 2);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player2A") || !Input.GetKeyDown(KeyCode.UpArrow) ||
                          !Input.GetButtonDown("Player2B") || !Input.GetKeyDown(KeyCode.LeftArrow) ||
                          !Input.GetButtonDown("Player2X") || !Input.GetKeyDown(KeyCode.DownArrow) ||
                          !Input.GetButtonDown("Player2Y") || !Input.GetKeyDown(KeyCode.RightArrow));
        }
        else
        {
            do
            {
                #region Player 1 Input

                if (Input.GetButtonDown("Player1A") || Input.GetKeyDown(KeyCode.W))
                    SetCurrentInput(ButtonInput.A, 2);
                if (Input.GetButtonDown("Player1B") || Input.GetKeyDown(KeyCode.A))
                    SetCurrentInput(ButtonInput.B, 2);
                if (Input.GetButtonDown("Player1X") || Input.GetKeyDown(KeyCode.S))
                    SetCurrentInput(ButtonInput.X, 2);
                if (Input.GetButtonDown("Player1Y") || Input.GetKeyDown(KeyCode.D))
                    SetCurrentInput(ButtonInput.Y, 2);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player1A") || !Input.GetKeyDown(KeyCode.W) ||
                          !Input.GetButtonDown("Player1B") || !Input.GetKeyDown(KeyCode.A) ||
                          !Input.GetButtonDown("Player1X") || !Input.GetKeyDown(KeyCode.S) ||
                          !Input.GetButtonDown("Player1Y") || !Input.GetKeyDown(KeyCode.D));
        }
    }

    /// <summary>
    /// Slot 3 goes back to the round's first player, who may not repeat slot 0's button; a valid
    /// press here completes the sequence.
    /// </summary>
    IEnumerator PhaseFour()
    {
        if (firstPlayer)
        {
            do
            {
                #region Player 1 Input

                if (Input.GetButtonDown("Player1A") || Input.GetKeyDown(KeyCode.W))
                    SetCurrentInput(ButtonInput.A, 3);
                if (Input.GetButtonDown("Player1B") || Input.GetKeyDown(KeyCode.A))
                    SetCurrentInput(ButtonInput.B, 3);
                if (Input.GetButtonDown("Player1X") || Input.GetKeyDown(KeyCode.S))
                    SetCurrentInput(ButtonInput.X, 3);
                if (Input.GetButtonDown("Player1Y") || Input.GetKeyDown(KeyCode.D))
                    SetCurrentInput(ButtonInput.Y, 3);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player1A") || !Input.GetKeyDown(KeyCode.W) ||
                          !Input.GetButtonDown("Player1B") || !Input.GetKeyDown(KeyCode.A) ||
                          !Input.GetButtonDown("Player1X") || !Input.GetKeyDown(KeyCode.S) ||
                          !Input.GetButtonDown("Player1Y") || !Input.GetKeyDown(KeyCode.D));
        }
        else
        {
            do
            {
                #region Player 2 Input

                if (Input.GetButtonDown("Player2A") || Input.GetKeyDown(KeyCode.UpArrow))
                    SetCurrentInput(ButtonInput.A, 3);
                if (Input.GetButtonDown("Player2B") || Input.GetKeyDown(KeyCode.LeftArrow))
                    SetCurrentInput(ButtonInput.B, 3);
                if (Input.GetButtonDown("Player2X") || Input.GetKeyDown(KeyCode.DownArrow))
                    SetCurrentInput(ButtonInput.X, 3);
                if (Input.GetButtonDown("Player2Y") || Input.GetKeyDown(KeyCode.RightArrow))
                    SetCurrentInput(ButtonInput.Y, 3);

                #endregion

                yield return null;
            } while (!Input.GetButtonDown("Player2A") || !Input.GetKeyDown(KeyCode.UpArrow) ||
                          !Input.GetButtonDown("Player2B") || !Input.GetKeyDown(KeyCode.LeftArrow) ||
                          !Input.GetButtonDown("Player2X") || !Input.GetKeyDown(KeyCode.DownArrow) ||
                          !Input.GetButtonDown("Player2Y") || !Input.GetKeyDown(KeyCode.RightArrow));
        }
    }




}

/// <summary>
/// A fixed four-slot button sequence. The parameterless form starts every slot as Other, which
/// WeatherHandler does not count.
/// </summary>
public class InputSequence
{
    public ButtonInput[] input;

    public InputSequence()
    {
        input = new ButtonInput[4] { ButtonInput.Other, ButtonInput.Other, ButtonInput.Other, ButtonInput.Other };
    }

    public InputSequence(ButtonInput one, ButtonInput two, ButtonInput three, ButtonInput four)
    {
        input = new ButtonInput[4] { one, two, three, four };
    }

    
}
