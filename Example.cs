/*
 * Builds a one-turret scene, puts a Player at the x given by the first argument, then runs five
 * one-second steps and prints the turret's IsAggro and FaceLeft flags and the live shot count
 * after each. Turret wires a shot template and sound into the turret, Put makes tagged colliders
 * and Run advances Time.time.
 */
using UnityEngine;

var animator = Example.Turret().GetComponent<Animator>();
Example.Put("Player", float.Parse(args[0]));
for (var second = 1; second <= 5; second++)
{
    Example.Run(1);
    Console.WriteLine($"{second}s: aggro {animator.GetBool("IsAggro")}, facing left {animator.GetBool("FaceLeft")}, shots {GameObject.FindObjectsOfType<ShotScript>().Length}");
}

public static class Example
{
    public static TurretScript Turret()
    {
        var shot = new GameObject(typeof(SpriteRenderer), typeof(ShotScript));
        // Taken out of the scene so only its Instantiate copies are simulated and counted as
        // shots.
        GameObject.scene.Remove(shot);
        var turret = Put("Turret", 0, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(TurretScript)).GetComponent<TurretScript>();
        new GameObject().transform.SetParent(turret.transform);
        turret.turretShot = shot.transform;
        turret.turretShootSound = new AudioClip();
        return turret;
    }

    public static GameObject Put(string tag, float x, params Type[] components)
    {
        var put = new GameObject(components.Prepend(typeof(Collider)).ToArray()) { tag = tag };
        put.transform.position = new Vector3(x, 0);
        return put;
    }

    public static void Run(float seconds)
    {
        for (var end = Time.time + seconds; Time.time < end;)
            Physics.Simulate(0.02f);
    }
}
