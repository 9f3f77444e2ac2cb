using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;

/// <summary>A ride as a player rides it: hold to fire, and steer away from what falls into the car's lane.</summary>
public abstract class Ride : Game
{
    /// <summary>
    /// Lane centres with the middle first. OrderBy is stable, so of two equally near lanes the
    /// earlier one here is chosen.
    /// </summary>
    static readonly float[] Lanes = { 0f, -2.14f, 2.14f, -4.2f, 4.2f };

    protected static GameObject Car => GameObject.FindGameObjectWithTag("Player");
    protected static PlayUi Ui => Script<PlayUi>("PlayUi");
    protected static int Counted(string field) => Field<int>(Ui, field);

    /// <summary>Starts a ride from the menu on the current save, past the tutorial.</summary>
    protected static void Enter(bool hold = true)
    {
        PlayerPrefs.SetString("IsPlayTutorial", "No");
        Start();
        Do("MainUi OnPlayPressed");
        if (hold) Do("PlayerMovementSlider OnDown");
    }

    /// <summary>Rides without firing until the car is wrecked, then lets the game-over panel come.</summary>
    protected static void Crash()
    {
        // At most 60 seconds of riding; the extra 1.1 seconds let the game-over panel appear.
        for (int i = 0; i < 600 && Car != null; i++) Do("wait 0.1");
        Do("wait 1.1");
    }

    /// <summary>
    /// Invariant culture so the command always gets a "." decimal point.
    /// </summary>
    protected static void Steer(float x) => Do("set PlayerMovementSlider " + x.ToString(CultureInfo.InvariantCulture), "PlayerMovementSlider OnChe");

    /// <summary>Rides for a while, moving to the nearest lane where no missile, hurdle, bullet or close vehicle is coming,
    /// and back to the middle lane when it is clear.</summary>
    protected static void Dodge(float seconds)
    {
        for (float t = 0; t < seconds && Car != null; t += 0.1f)
        {
            float x = Car.transform.position.x;
            // A vehicle counts from further away in a lane the car would move into than in its own
            // lane, so the car does not steer into one.
            bool Danger(float lane) => Host.Objects.Any(g => g.activeInHierarchy && Math.Abs(g.transform.position.x - lane) < 1.6f && (
                (g.CompareTag("Missile") || g.name.StartsWith("MissileWarning") || g.CompareTag("Hurdle")) && g.transform.position.y > -7
                || g.CompareTag("BigBullet") && g.transform.position.y > -7 && g.transform.position.y < 1
                || g.GetComponent<EnemyVehicle>() != null && g.transform.position.y > -8 && g.transform.position.y < (lane == x ? -1 : 3)));
            var safe = Lanes.Where(l => !Danger(l)).OrderBy(l => Math.Abs(l - x)).ToList();
            // Steers only when its own lane is in danger; otherwise it drifts back to the middle
            // once that is clear.
            if (Danger(x) && safe.Count > 0) Steer(safe[0]);
            else if (x != 0 && safe.Contains(0f)) Steer(0);
            Do("wait 0.1");
        }
    }
}
