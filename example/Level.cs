using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level, scene 1, laid out in code as its scene file would lay it out: the scripts on their
/// objects, with their serialized fields set.
/// </summary>
public static class Level
{
    public static void Build()
    {
        SceneManager.LoadScene(1);

        cam01Traps cam1 = Rig<cam01Traps>("cam1");
        GameObject spikes = Thing("spikes", 0, 0, 0, -90, 0);
        spikes.tag = "Death";
        spikes.AddComponent<Collider>().size = new Vector3(10, 10, 10);
        Set(cam1, "spike_Trap", spikes);
        Set(cam1, "laser_Trap", Thing("laser", 10, 40, 0));
        Set(cam1, "trapdoor_Trap", Thing("trapdoor", 20, 0, 0));

        cam02Traps cam2 = Rig<cam02Traps>("cam2");
        Set(cam2, "breaking_Floor_Trap", Thing("floor", 0, 0, 100));
        Set(cam2, "pushing_Wall_Trap", Thing("wall", 10, 0, 100, 0, -90));
        Set(cam2, "reclining_Plank_Trap", Thing("plank", 20, 0, 100));
        Set(cam2, "moving_Platform_Trap", Thing("platform", 30, 0, 100));
        Set(cam2, "flipping_Platform_left_Trap", Thing("flipL", 40, 0, 100));
        Set(cam2, "flipping_Platform_right_Trap", Thing("flipR", 50, 0, 100));

        cam03Traps cam3 = Rig<cam03Traps>("cam3");
        Set(cam3, "fireObj", Thing("fire", 0, 0, 200).AddComponent<ParticleSystem>());
        Set(cam3, "smokeObj", Thing("smoke", 0, 5, 200).AddComponent<ParticleSystem>());
        GameObject bullet = new GameObject("bullet");
        bullet.AddComponent<Rigidbody>();
        Engine.objects.Remove(bullet);
        Set(cam3, "bullet_pre", bullet);
        CinemachineVirtualCamera cannon = Thing("cannon", 0, 10, 200, 0, 90).AddComponent<CinemachineVirtualCamera>();
        cannon.Priority = 0;
        Set(cam3, "shootingCamera", cannon);

        GameObject runner = Thing("runner", 0, 0, -60);
        runner.tag = "Player";
        runner.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        runner.AddComponent<DeathRespawn>().respawnPoint = Thing("respawn", 0, 0, -80).transform;

        GameObject artefact = new GameObject("artefact");
        artefact.AddComponent<Collect>();
        artefact.AddComponent<Collider>();
        Engine.objects.Remove(artefact);
        artefactSpawner spawner = new GameObject("spawner").AddComponent<artefactSpawner>();
        Set(spawner, "artefact", artefact);
        for (int i = 0; i < 5; i++)
        {
            Set(spawner, "location_0" + i, Thing("location" + i, 20 + 10 * i, 0, -60).transform);
        }

        GameObject overlay = new GameObject("overlay");
        overlay.SetActive(false);
        new GameObject("menu").AddComponent<IngameMenu>().menuOverlay = overlay;

        Set(new GameObject("switcher").AddComponent<CameraSwitcher>(), "cameras", new CameraController[] { cam1, cam2, cam3 });
    }

    /// <summary>
    /// Sets a serialized field, private ones included, as the scene file does.
    /// </summary>
    public static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }

    /// <summary>
    /// A camera rig with its virtual camera as a child.
    /// </summary>
    static T Rig<T>(string name) where T : CameraController, new()
    {
        T rig = new GameObject(name).AddComponent<T>();
        new GameObject(name + " view").AddComponent<CinemachineVirtualCamera>().transform.parent = rig.transform;
        return rig;
    }

    static GameObject Thing(string name, float x, float y, float z, float turnX = 0, float turnY = 0)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, z);
        thing.transform.rotation = Quaternion.Euler(turnX, turnY, 0);
        return thing;
    }
}
