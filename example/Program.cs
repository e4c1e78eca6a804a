/*
 * Builds the scene, starts jumps on tiles 0 and 1 in opposite directions at different heights,
 * then steps the engine ten frames and prints each tile's height, the player's horizontal velocity
 * and its invincibility.
 */
using UnityEngine;
using static Scene;

Load();
tiles[0].Jump(1, 1);
tiles[1].Jump(-1, 0.5f);
for (int frame = 0; frame < 10; frame++)
{
	Console.WriteLine($"frame {frame}: tiles y {string.Join(" ", tiles.Select(t => t.transform.position.y))}, player velocity {player.velocity.x}, invincible {control.invincible}");
	Engine.Step();
}

public static class Scene
{
	/// <summary>
	/// Keys make a triangle: 0 at time 0, a peak of 1 at 0.5, and 0 again at 1.
	/// </summary>
	public static AnimationCurve curve = new(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
	public static TileControl[] tiles = new TileControl[3];
	public static Rigidbody2D player;
	public static CharactherControl1 control;

	public static void Load()
	{
		// Added first so its Awake sets GameControl.instance before any tile is created.
		new GameObject().AddComponent<GameControl>().pushForce = 5;
		for (int id = 0; id < tiles.Length; id++)
		{
			var go = new GameObject();
			go.AddComponent<MeshRenderer>().material = new Material();
			var tile = tiles[id] = go.AddComponent<TileControl>();
			tile.activeMaterial = new Material();
			// Bit 8 matches the player's layer 8 set below.
			tile.playerMask.value = 1 << 8;
			tile.SetStartParameters(id, new Vector3(id * 2, 0, 0), 0.5f, curve);
		}
		var body = new GameObject { layer = 8 };
		body.AddComponent<Collider2D>();
		control = body.AddComponent<CharactherControl1>();
		player = body.AddComponent<Rigidbody2D>();
	}
}
