// The Play_Area2 scene, built in code from the real scripts and wired as the scene wires them,
// each object only with what its scripts look up. Art is blank placeholders.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class PlayAreaScene
{
	/// <summary>
	/// Copied into Hud.TimeS before Wire runs, and Wire sets only texture and component fields, so
	/// this value stays in place.
	/// </summary>
	public const int Fuel = 90;
	public readonly GameObject Camera, Opponent, City, Water, Dust, CheckPoint, Walker, Tile, Knob;
	public readonly GameObject[] Cars = new GameObject[2];
	/// <summary>
	/// Touch sends OnTriggerEnter for these objects instead of OnCollisionEnter. They are matched
	/// by reference, so each scene built has its own list.
	/// </summary>
	public readonly GameObject[] Triggers;
	public readonly BGSound Sound;
	public readonly GoogleMobileAdsDemoScript Ads;
	public readonly CamHandle Cam;
	public readonly playarea Hud;
	public readonly SteeringWheel Wheel;

	public PlayAreaScene()
	{
		// MissileShoot finds this object by the name "forSound" to play its explosion sound, so
		// the name has to stay as it is.
		GameObject sound = new GameObject("forSound");
		Sound = sound.AddComponent<BGSound>();
		Wire(Sound, sound);
		Ads = new GameObject("Add").AddComponent<GoogleMobileAdsDemoScript>();

		Collider road = Solid("Road", "Road", Vector3.zero);
		Dust = Solid("dust", "Untagged", new Vector3(0, 0, -300)).gameObject;
		Water = Solid("waterrrr", "Untagged", new Vector3(0, 0, 300)).gameObject;
		City = Solid("City", "CITY", new Vector3(60, 0, 0)).gameObject;
		CheckPoint = Solid("CheckPoint", "CheckPoint", new Vector3(0, 0, 30)).gameObject;
		Opponent = Solid("AI", "AI_R", new Vector3(0, 0, 80)).gameObject;
		Opponent.AddComponent<MeshRenderer>();
		// The opponent gets a renderer and a 1500 kg body, the same mass each car gets.
		Opponent.AddComponent<Rigidbody>().mass = 1500;

		// Each car's ResetPoint is this parent. Its two children sit 200 units along z and 200
		// units along x.
		GameObject resetPoint = Part("ResetPoint", null, Vector3.zero);
		Part("Reset1", resetPoint, new Vector3(0, 0, 200));
		Part("Reset2", resetPoint, new Vector3(200, 0, 0));

		// With this tag, GameObject.FindWithTag("MainCamera") reaches the playarea on this object;
		// the ad stub pays its refuel reward this way.
		Camera = new GameObject("Main Camera") { tag = "MainCamera" };
		Camera.AddComponent<Camera>();
		Cam = Camera.AddComponent<CamHandle>();
		// This shares the array itself, which is still empty at this point. The loop below fills
		// it, so CamHandle and SteeringWheel, which index it by the "UserCar" pref, see both cars.
		Cam.UserCar = Cars;
		Hud = Camera.AddComponent<playarea>();
		Hud.TimeS = Fuel;
		// Wire must run before the next lines, because they read the canvases, images, textures
		// and steer object it creates. SironT and BoosterT get two blank textures each, so index 0
		// exists.
		Wire(Hud, Camera);
		Hud.Setting.enabled = false;
		Hud.Gearing.enabled = false;
		Hud.SironImg.texture = Hud.SironT[0];
		Hud.BoosterImg.texture = Hud.BoosterT[0];
		// SteeringWheel measures the pointer angle around this point. A pointer at (1000, 150) is
		// at 0 degrees, and one at (900, 250) is at 90.
		Hud.steer.transform.position = new Vector3(900, 150, 0);
		Hud.Joystick = Part("Joystick", Camera, Vector3.zero);
		// This is built before the cars because Car reads Knob. The "joy" command moves this
		// child's local position.
		Knob = Part("Knob", Hud.Joystick, Vector3.zero);
		// The player loop skips the Update of a disabled script, but its click methods can still
		// be called as commands.
		Wheel = Camera.AddComponent<SteeringWheel>();
		Wheel.enabled = false;

		// One plane button image, shared by both cars.
		RawImage plane = Part("PlaneButton", Camera, Vector3.zero).AddComponent<RawImage>();
		// The cars come after Camera and Knob, since Car reads both.
		for (int i = 0; i < Cars.Length; i++)
			Cars[i] = Car("UserCar" + i, road, resetPoint.transform, plane);

		// CharacterWalking gets the path's transform, and the two waypoints are its children.
		GameObject path = Part("WalkPath", null, new Vector3(10, 0, 0));
		Part("Waypoint1", path, new Vector3(10, 0, 10));
		Part("Waypoint2", path, new Vector3(0, 0, 10));
		Walker = Solid("Walker", "Untagged", new Vector3(10, 0, 0)).gameObject;
		Walker.AddComponent<Animation>();
		CharacterWalking walking = Walker.AddComponent<CharacterWalking>();
		walking.pathGroup = path.transform;
		walking.distance = 1;

		Tile = Part("Tile", null, Vector3.zero);
		// MapSet is given only the first car.
		Tile.AddComponent<MapSet>().CAR = Cars[0];
		Triggers = new[] { CheckPoint, Walker };
	}

	GameObject Car(string name, Collider road, Transform resetPoint, RawImage plane)
	{
		GameObject car = Solid(name, "UserCar", Vector3.zero).gameObject;
		car.AddComponent<Rigidbody>().mass = 1500;
		car.AddComponent<Animation>();
		DriveMe drive = car.AddComponent<DriveMe>();
		// The wheel colliders are made in the order FrontLeft, FrontRight, RearLeft, RearRight,
		// and the indices below rely on that order. Each one stands on the shared road collider.
		WheelCollider[] wheels = new[] { "FrontLeft", "FrontRight", "RearLeft", "RearRight" }
			.Select(wheel => Part(wheel, car, Vector3.zero).AddComponent<WheelCollider>()).ToArray();
		foreach (WheelCollider wheel in wheels)
			wheel.ground = road;
		drive.FrontLeftWheel = wheels[0];
		drive.FrontRightWheel = wheels[1];
		drive.RearLeftWheel = wheels[2];
		drive.RearRightWheel = wheels[3];
		drive.JoyObject = Knob.transform;
		drive.CamObject = Camera;
		drive.planeimg = plane;
		drive.planegreen = new Texture { name = "planegreen" };
		drive.planered = new Texture { name = "planered" };
		drive.particle = new[] { Part("Particle", car, Vector3.zero) };
		drive.Booster = new[] { Part("Booster", car, Vector3.zero) };
		drive.brakelight = new[] { Part("BrakeLight", car, Vector3.zero) };
		drive.ResetPoint = resetPoint;
		drive.dust = Part("DustEffect", car, Vector3.zero).AddComponent<ParticleSystem>();

		weapons guns = drive.Fire = car.AddComponent<weapons>();
		guns.FireRate = 0.2f;
		guns.GunEnd_position = new[] { Part("GunEnd", car, new Vector3(0, 1, 2)).transform };
		// Prefabs are taken out of the scene's object list, so GameObject.Find does not see them.
		// Instantiate puts copies into the scene.
		GameObject bullet = Prefab("Bullet");
		bullet.AddComponent<Collider>();
		bullet.AddComponent<Rigidbody>();
		Bullet bulletScript = bullet.AddComponent<Bullet>();
		bulletScript.Rock = Prefab("Rock");
		bulletScript.Meatal = Prefab("Meatal");
		guns.Missile = bullet.transform;
		guns.Muzzle = Prefab("Muzzle");
		guns.Missile_End_Position = new[] { Part("MissileEndL", car, new Vector3(-1, 1, 2)).transform, Part("MissileEndR", car, new Vector3(1, 1, 2)).transform };
		GameObject missile = Prefab("Missile");
		missile.AddComponent<Collider>();
		GameObject explosion = Prefab("Explosion");
		explosion.AddComponent<Expoed_Car>();
		// Explosion points at the explosion prefab, not at an object in the scene.
		missile.AddComponent<MissileShoot>().Explosion = explosion;
		guns.Missile_Object = missile.transform;
		guns.Missile_Muzzle = Prefab("MissileMuzzle");

		CarDamage2 damage = car.AddComponent<CarDamage2>();
		// Imain is 1 only for MainWing.
		damage.Wings = new[] { Wing("MainWing", car, drive, 1), Wing("Wing", car, drive, 0) };
		return car;
	}

	static GameObject Wing(string name, GameObject car, DriveMe drive, int main)
	{
		GameObject wing = Part(name, car, Vector3.zero);
		wing.tag = "FAN";
		wing.AddComponent<Collider>();
		Fan fan = wing.AddComponent<Fan>();
		fan.DM = drive;
		fan.Imain = main;
		// Each call builds its own BrokenWing prefab, so the two wings do not share one.
		fan.Wings = Prefab("BrokenWing");
		return wing;
	}

	static Collider Solid(string name, string tag, Vector3 position)
	{
		// Always placed at the root. Callers keep the collider for the road and take gameObject
		// for everything else.
		GameObject solid = Part(name, null, position);
		solid.tag = tag;
		return solid.AddComponent<Collider>();
	}

	static GameObject Part(string name, GameObject parent, Vector3 position)
	{
		GameObject part = new GameObject(name);
		// A null parent leaves the part at the root of the scene.
		if (parent != null)
			part.transform.parent = parent.transform;
		part.transform.position = position;
		return part;
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		Engine.Prefab(prefab);
		return prefab;
	}

	/// <summary>Gives each empty public field of a script that holds a component its own child
	/// object with that component (a button with its image), and each texture field a blank texture.</summary>
	static void Wire(MonoBehaviour script, GameObject owner)
	{
		// GetFields() gives public fields only. The declared type decides the outcome, so a field
		// typed as a Component subtype gets exactly that component.
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			Type type = field.FieldType;
			if (type == typeof(Texture))
				field.SetValue(script, new Texture { name = field.Name });
			else if (type == typeof(Texture[]))
				field.SetValue(script, new[] { new Texture { name = field.Name + "0" }, new Texture { name = field.Name + "1" } });
			else if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject part = Part(field.Name, owner, Vector3.zero);
				// A Button gets an Image on the same child, added before the button.
				if (type == typeof(Button))
					part.AddComponent<Image>();
				// AddComponent<T> is called through reflection because the type is known only at
				// run time.
				field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(part, null));
			}
		}
	}

	/// <summary>The user car, or its named part, touches the named object: OnTriggerEnter where
	/// that object is a trigger, else OnCollisionEnter, sent to both.</summary>
	public void Touch(string name, string part)
	{
		GameObject car = Cam.PlayerF;
		// Without a part, the whole car touches. If the part name is not found among the car's
		// active children, First throws, and Run prints that as an error.
		GameObject self = part == null ? car : car.GetComponentsInChildren<Transform>().First(t => t.name == part).gameObject;
		// Find sees only active objects in the scene.
		GameObject other = GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);
		Collider mine = self.GetComponent<Collider>(), theirs = other.GetComponent<Collider>();
		if (Triggers.Contains(other))
		{
			// For a trigger, the car's scripts get the other object's collider and the other's
			// scripts get the part's collider. No collision is sent.
			car.SendMessage("OnTriggerEnter", theirs);
			other.SendMessage("OnTriggerEnter", mine);
			return;
		}
		// Both collisions share one contact at the touching part's position with an upward normal.
		// Each side's Collision names the other side's collider.
		Vector3 point = self.transform.position;
		car.SendMessage("OnCollisionEnter", new Collision(theirs, new[] { new ContactPoint(point, Vector3.up, mine) }));
		other.SendMessage("OnCollisionEnter", new Collision(mine, new[] { new ContactPoint(point, Vector3.up, theirs) }));
	}
}
