// The example host's scene: the game's scene built in code, as the Unity scene would hold it, with
// every object and field that the scripts in src/ read. The art is not here: the clips are blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Index order matters: race i takes places[i], bullet layer 15 + i and ship layer 21 + i.
    /// </summary>
    static readonly string[] Races = { "A", "H", "O" };

    public static void Build()
    {
        Transform canvas = new GameObject("Canvas").transform;
        Animator transition = Add<Animator>(canvas, "Transition");

        CameraMovement camera = Add<CameraMovement>(null, "Main Camera");
        // The tag and the Camera component together let Camera.main find this object.
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 20.3f, 0);
        // Turning 90 degrees about x points the camera's forward axis straight down the y axis. It
        // therefore looks down on the plane y = 0, where the stars and planets sit.
        camera.transform.Rotate(90, 0, 0, Space.Self);
        camera.SimulSpeed = 1;
        camera.CameraY = 20.3f;
        camera.Speed = 0.04f;
        camera.CameraXlimit = new Vector2(-30, 30);
        camera.CameraYlimit = new Vector2(5, 60);
        camera.CameraZlimit = new Vector2(-30, 30);
        // One empty stats panel per race hangs under the Canvas, named Astats, Hstats and Ostats;
        // the stats labels built below are put inside them.
        Dictionary<string, GameObject> panels = Races.ToDictionary(race => race, race => Child(canvas, race + "stats"));
        camera.Astats = panels["A"];
        camera.Hstats = panels["H"];
        camera.Ostats = panels["O"];

        GameLogic logic = Add<GameLogic>(null, "GameLogic");
        Labels(logic, name => canvas);
        logic.Transition = transition;
        logic.SuperNova = Add<ParticleSystem>(null, "SuperNova");
        Vector3[] places = { new Vector3(0, 0, 20), new Vector3(-17, 0, -10), new Vector3(17, 0, -10) };
        for (int i = 0; i < Races.Length; i++)
        {
            string race = Races[i];
            GameObject star = Sphere("Star" + race, "ViewPlanet", 10, places[i], 1.5f);
            // The click target is a plain child tagged, for example, AstatsClick, with no collider
            // of its own.
            Child(star.transform, race + "statsClick").tag = race + "statsClick";
            GameObject planet = Sphere("Planet" + race, "Planet" + race, 0, places[i] + new Vector3(3, 0, 0), 1);
            planet.AddComponent<PlanetRotation>().PlanetSpeed = 0.2f;
            GameObject bullet = Prefab("Bullet" + race, "Bullet" + race, 15 + i, 0.2f);
            bullet.AddComponent<Bullet>().Speed = 5;
            // A race's ships and cargo ships share one layer, 21 to 23, apart from the bullets on
            // 15 to 17.
            GameObject ship = Prefab("Ship" + race, "Attack", 21 + i, 0.5f);
            // ThisBullet points at the bullet prefab, which lies outside the ship's hierarchy, so
            // Instantiate leaves every copy of the ship pointing at the prefab.
            ship.AddComponent<ShipAttacker>().ThisBullet = bullet;
            GameObject cargo = Prefab("ShipCargo" + race, "Cargo", 21 + i, 0.5f);
            cargo.AddComponent<CargoShip>();
            // The fields are found by name, such as StarA or ShipCargoH. A name with no public
            // field makes GetField return null and SetValue throw.
            Set(logic, "Star" + race, star.transform);
            Set(logic, "Planet" + race, planet.transform);
            Set(logic, "Ship" + race, ship);
            Set(logic, "ShipCargo" + race, cargo);
        }
        // This must follow the loop, since PlanetA is only set there.
        logic.P1Conj = logic.PlanetA;

        Notifications notices = Add<Notifications>(canvas, "Notifications");
        notices.NewMess = notices.gameObject.AddComponent<AudioSource>();
        NotifMesage template = Add<NotifMesage>(notices.transform, "NotifMesage");
        // The template is inactive, so Find, FindGameObjectsWithTag and Show all pass over it and
        // its children.
        template.gameObject.SetActive(false);
        Labels(template, name => template.transform);
        foreach (string tint in new[] { "YELLOW", "BLUE", "RED" })
        {
            GameObject mark = Child(template.transform, tint);
            mark.SetActive(false);
            Set(template, tint, mark);
        }

        PlayerControlingUI controls = Add<PlayerControlingUI>(canvas, "PlayerControlingUI");
        Labels(controls, name => controls.transform);
        foreach (string icon in new[] { "Ship1", "Ship2", "Cargo1", "Cargo2" })
        {
            Set(controls, icon, Add<Image>(controls.transform, icon).transform);
        }
        controls.RED = new Color(1, 0, 0, 1);
        controls.BLUE = new Color(0, 0, 1, 1);
        controls.YELLOW = new Color(1, 1, 0, 1);

        // Each stats label stands in its race's panel: the race is the lone A, H or O in its name,
        // or else its first letter (Apop, AH_H_ShipTEXT, Research_O_3TEXT).
        OnlyStatsSet stats = Add<OnlyStatsSet>(canvas, "OnlyStatsSet");
        // Traced: "Research_O_3TEXT" loses TEXT and splits into Research, O and 3, and the last
        // race word O picks Ostats. "Apop" has no race word, so its first letter A picks Astats. A
        // name with neither throws KeyNotFoundException.
        Labels(stats, name => panels[name.Replace("TEXT", "").Split('_').LastOrDefault(Races.Contains) ?? name.Substring(0, 1)].transform);

        Add<AudioMG>(canvas, "AudioMG");
        Add<Scenemanag>(null, "Scenemanag").Transit = transition;
        Add<AudioManager>(null, "AudioManager").sounds = new[] { "click", "notif", "M1", "M2", "M3" }
            .Select(name => new Sound { name = name, clip = new AudioClip(name) })
            .ToArray();
    }

    static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        // The parent setter keeps the new object's world position, which is the origin, so every
        // child made here sits at the world origin whatever its parent.
        child.transform.parent = parent;
        return child;
    }

    static T Add<T>(Transform parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field).SetValue(target, value);
    }

    /// <summary>
    /// Gives every label field of the script an object named after the field.
    /// </summary>
    static void Labels(MonoBehaviour script, Func<string, Transform> parentOf)
    {
        // Only public fields of exactly type TextMeshProUGUI are filled. Each gets a new label
        // named after the field, under parentOf of that name, so renaming a field renames its
        // object in the show output.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(TextMeshProUGUI)))
        {
            field.SetValue(script, Add<TextMeshProUGUI>(parentOf(field.Name), field.Name));
        }
    }

    static GameObject Sphere(string name, string tag, int layer, Vector3 position, float radius)
    {
        var sphere = new GameObject(name) { tag = tag, layer = layer };
        sphere.transform.position = position;
        sphere.AddComponent<SphereCollider>().radius = radius;
        return sphere;
    }

    /// <summary>
    /// A ship or bullet kept out of the scene, for GameLogic and ShipAttacker to copy.
    /// </summary>
    static GameObject Prefab(string name, string tag, int layer, float radius)
    {
        // The prefab is built at the origin with a Rigidbody, so its copies move by velocity and
        // can start contacts.
        GameObject prefab = Sphere(name, tag, layer, Vector3.zero, radius);
        prefab.AddComponent<Rigidbody>();
        Host.KeepAsPrefab(prefab);
        return prefab;
    }
}
