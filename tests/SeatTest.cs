/*
 * Calls the seat and drop-off trigger handlers directly with SendMessage on bare objects, so the
 * name of the touching object alone decides the outcome. Touching builds a fresh object with a
 * BoxCollider and returns that collider. A name the handler does not know must change nothing,
 * while a known one hides objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The seat and drop-off triggers, which the physics engine reaches.</summary>
public class SeatTest : GameTest
{
    static Collider Touching(string name) => new GameObject(name).AddComponent<BoxCollider>();

    [Fact]
    public void KnownCharacterTakesTheSeatAndShowsItsSeatedFigure()
    {
        Play(1, 3);
        GameObject seat = new GameObject("Seat");
        PassengerSitting sitting = seat.AddComponent<PassengerSitting>();
        // Seventeen seated figures start hidden, so any figure that is active afterwards was shown
        // by the handler.
        sitting.passengers = Enumerable.Range(0, 17).Select(i => new GameObject("Seated_" + i)).ToArray();
        foreach (GameObject figure in sitting.passengers)
            figure.SetActive(false);
        Collider stranger = Touching("Bus_0");
        seat.SendMessage("OnTriggerEnter", stranger);
        // A collider named Bus_0 leaves the seat, the collider's object and every figure
        // unchanged.
        Assert.True(seat.activeSelf && stranger.gameObject.activeSelf);
        Assert.DoesNotContain(sitting.passengers, figure => figure.activeSelf);
        GameObject character = Find("Girl_Parabole_A");
        seat.SendMessage("OnTriggerEnter", character.AddComponent<BoxCollider>());
        Assert.False(seat.activeSelf);
        Assert.False(character.activeSelf);
        // Girl_Parabole_A touching the seat hides both the seat and the girl and shows exactly one
        // figure, Seated_5.
        Assert.Equal(new[] { "Seated_5" }, sitting.passengers.Where(figure => figure.activeSelf).Select(figure => figure.name));
    }

    [Fact]
    public void PassengerTouchedByAKnownNameHides()
    {
        Play(1, 3);
        GameObject passenger = new GameObject("Leaving");
        passenger.AddComponent<DropPassengers>();
        passenger.SendMessage("OnTriggerEnter", Touching("Bus_0"));
        Assert.True(passenger.activeSelf);
        passenger.SendMessage("OnTriggerEnter", Touching("Civilian_Janitor"));
        // Bus_0 leaves the passenger shown, while Civilian_Janitor hides it.
        Assert.False(passenger.activeSelf);
    }
}
