/*
 * Checks tile placement, the jump and its material swap, the direction of the push and
 * invincibility. The constructor clears the static engine lists and reloads the scene because
 * xUnit builds a new instance for each test, so every case starts with fresh components and no
 * running coroutines.
 */
using UnityEngine;
using Xunit;

public class TileTests
{
	TileControl tile => Scene.tiles[2];
	Rigidbody2D player => Scene.player;

	public TileTests()
	{
		Engine.components.Clear();
		Engine.routines.Clear();
		Scene.Load();
	}

	[Fact]
	public void TileIsPlacedThenRetunedBackToStart()
	{
		// Load spaces tiles two units apart, so tile 2 sits at x = 2 * 2 = 4.
		Assert.Equal((new Vector3(4, 0), "Tile: 2", 2), (tile.transform.position, tile.gameObject.name, tile.GetID()));
		tile.Jump(1, 1);
		Engine.Step();
		tile.ChangeParameters(1, Scene.curve);
		Assert.Equal(new Vector3(4, 0), tile.transform.position);
		Engine.Step(5);
		Assert.Equal(0.25f, tile.transform.position.y);
	}

	[Fact]
	public void JumpRisesAlongCurveThenSettles()
	{
		var renderer = tile.GetComponent<MeshRenderer>();
		var own = renderer.material;
		tile.Jump(1, 2);
		tile.Jump(-1, 1);
		Engine.Step();
		Assert.Equal((2f, 1, 2f), (tile.transform.position.y, tile.currentDirection, tile.currentHeight));
		Assert.Same(tile.activeMaterial, renderer.material);
		Engine.Step(3);
		Assert.Same(own, renderer.material);
		Assert.Equal((0f, 0, 0f), (tile.transform.position.y, tile.currentDirection, tile.currentHeight));
	}

	/// <summary>
	/// The push magnitude is GameControl's pushForce of 5. Its sign follows dir when the player is
	/// placed before any step and flips after two steps.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 5)]
	[InlineData(1, 2, -5)]
	[InlineData(-1, 0, -5)]
	[InlineData(-1, 2, 5)]
	public void PushByDirectionAndPhase(int dir, int frames, float push)
	{
		tile.Jump(dir, 1);
		Engine.Step(frames);
		// Puts the player at the tile's position so that the next step can find it.
		player.transform.localPosition = tile.transform.position;
		Engine.Step();
		Assert.Equal(push, player.velocity.x);
		Assert.True(Scene.control.invincible);
	}

	[Fact]
	public void NoPushOffMaskOrWhileInvincible()
	{
		// Layer 9 falls outside the tiles' mask bit 8, so this jump gives no push.
		player.gameObject.layer = 9;
		Scene.tiles[0].Jump(1, 1);
		Engine.Step();
		player.gameObject.layer = 8;
		Scene.control.InvincibleStart();
		// Eight steps of 0.125 s use up the one-second invincibility, so the next jump pushes
		// again.
		Engine.Step(8);
		Assert.Equal(0, player.velocity.x);
		Scene.tiles[0].Jump(1, 1);
		Engine.Step();
		Assert.Equal(5, player.velocity.x);
	}
}
