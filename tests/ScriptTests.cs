/*
 * xUnit builds a new ScriptTests for each test, and its constructor sends console output into a
 * writer, registers both scenes, loads Level1 afresh and finds the player and enemy by tag. The
 * engine state is static (scene list, input, time, touching pairs), so parallel runs are turned
 * off and the constructor's LoadLevel rebuilds the scene before every test. Each test feeds lines
 * to Program.Play, then checks positions, velocities, animator parameters, life values and the
 * printed sound lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    GameObject player, enemy;
    StringWriter output = new StringWriter();

    public ScriptTests()
    {
        // PlayClipAtPoint prints "Sound <name> at <position>", so played sounds can be checked in
        // this text.
        Console.SetOut(output);
        Program.Register();
        Application.LoadLevel("Level1");
        player = GameObject.FindGameObjectWithTag("Player");
        enemy = GameObject.FindGameObjectWithTag("Enemy");
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Program.Play(line);
    }

    /// <summary>
    /// Distinct merges equal names, so a one-element result means both backgrounds show the same
    /// sprite.
    /// </summary>
    static string[] Sprites()
    {
        return GameObject.FindGameObjectsWithTag("background").Select(g => g.GetComponent<SpriteRenderer>().sprite.name).Distinct().ToArray();
    }

    [Fact]
    public void TitleLoadsLevel1AfterTheLastPressOrAtOnceOnTheStartButton()
    {
        Application.LoadLevel("Title");
        // The click at (5,5) misses the 4×1 start box at the origin; the one at (1,0) further down
        // hits it.
        Play("5", "1 Mouse0 mouse=5,5");
        Assert.True(GameObject.FindGameObjectWithTag("Start").GetComponent<Animator>().GetBool("Fadeout"));
        // Counting every frame since the title loaded, 5 + 1 + 120 = 126 frames are 2.52 s, and
        // ten more make 2.72 s.
        Play("120");
        Assert.Equal("Title", Application.loadedLevelName);
        Play("10");
        Assert.Equal("Level1", Application.loadedLevelName);
        Application.LoadLevel("Title");
        Play("1 Mouse0 mouse=1,0");
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void RunPushesUpToMaxSpeedAndFlipsButNotDuringACombo()
    {
        Play("2 Fire1", "10 Horizontal=1");
        Assert.Equal(0, player.transform.position.x);
        Play("20", "1 Horizontal=-1", "30 Horizontal=1");
        Assert.True(player.transform.position.x > 2);
        Assert.InRange(player.GetComponent<Rigidbody2D>().velocity.x, 4, 5);
        Assert.True(player.GetComponent<Animator>().GetBool("FacingRight"));
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Play("1 Jump", "10");
        Assert.True(player.transform.position.y > 0.5f);
        float rising = body.velocity.y;
        Play("1 Jump", "1");
        Assert.True(body.velocity.y < rising);
        Play("100", "1 Jump", "10");
        Assert.True(player.transform.position.y > 0.5f);
    }

    [Fact]
    public void ComboCountsHitsAndResetsAfterHalfASecond()
    {
        Animator anim = player.GetComponent<Animator>();
        foreach (int hit in new[] { 1, 2, 3, 1 })
        {
            Play("2 Fire1");
            Assert.Equal(hit, anim.GetInteger("Hit"));
        }
        // Splitting on the sound text gives one more piece than there are matches, so this counts
        // four hit sounds.
        Assert.Equal(4, output.ToString().Split("Sound hitSound").Length - 1);
        Play("20");
        Assert.True(anim.GetBool("Combo"));
        // The 30 frames after the last two-frame line add 0.6 s.
        Play("10");
        Assert.Equal(0, anim.GetInteger("Hit"));
        Assert.False(anim.GetBool("Combo"));
    }

    [Fact]
    public void PlayerLosesLifeTouchingTheEnemyButNotDuringACombo()
    {
        // 200 frames are 4 s of game time.
        Play("200");
        float life = player.GetComponent<Player>().life;
        Play("1 Fire1");
        Assert.Equal(life - 0.1f, player.GetComponent<Player>().life, 0.001f);
        Play("10");
        Assert.Equal(life - 0.1f, player.GetComponent<Player>().life, 0.001f);
    }

    [Fact]
    public void EnemyWalksTowardThePlayerAndFlips()
    {
        Play("50");
        Animator anim = enemy.GetComponent<Animator>();
        Assert.False(anim.GetBool("FacingRightE"));
        Assert.True(enemy.transform.position.x < 3.5f);
        Assert.Equal(-1, enemy.GetComponent<Rigidbody2D>().velocity.x, 0.001f);
        Play("60 Horizontal=1", "60");
        Assert.True(anim.GetBool("FacingRightE"));
        Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void EnemyLosesALifeForEachNewHitAndDies()
    {
        Enemy enemyScript = enemy.GetComponent<Enemy>();
        Play("200", "1 Fire1", "5");
        Assert.Equal(4, enemyScript.life);
        Play("10");
        Assert.Equal(4, enemyScript.life);
        Play("1 Fire1", "5", "1 Fire1", "5", "1 Fire1", "5", "1 Fire1", "5");
        // Object's implicit bool is false once Destroy has run.
        Assert.False(enemy);
        Assert.Contains("Sound enemyDeathSound", output.ToString());
        // Instantiate appends (Clone) to the copied name.
        Assert.Contains(Application.scene, g => g.name == "HitEffect(Clone)");
    }

    [Fact]
    public void EnemyEnteredDuringAComboLosesOneMore()
    {
        Play("20 Horizontal=1", "1 Fire1", "20");
        Assert.Equal(3, enemy.GetComponent<Enemy>().life);
    }

    [Fact]
    public void EffectDestroysItselfAfterOneSecond()
    {
        Play("1");
        Assert.Contains(Application.scene, g => g.name == "FadeOut(Clone)");
        // Sixty more frames are 1.2 s at 0.02 s a frame.
        Play("60");
        Assert.DoesNotContain(Application.scene, g => g.name == "FadeOut(Clone)");
    }

    [Fact]
    public void CameraFollowsBehindAndDampsItsHeight()
    {
        Play("50 Horizontal=1", "1 Jump", "10");
        Transform camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        Vector3 target = player.transform.position;
        Assert.Equal(target.x, camera.position.x);
        Assert.Equal(target.z - 10, camera.position.z);
        Assert.InRange(camera.position.y, 3.01f, target.y + 2.99f);
        Assert.True(camera.eulerAngles.x > 0);
    }

    [Fact]
    public void CandyLandSwitchesBackgroundsOnceAndOnlyForThePlayer()
    {
        Play("305 Horizontal=1", "1 Jump Horizontal=1", "60 Horizontal=1", "1500");
        Assert.Contains("Sound switchSound", output.ToString());
        Assert.Equal(new[] { "bgOrigin" }, Sprites());
        Play("70 Horizontal=-1");
        Assert.Equal(new[] { "bgToon" }, Sprites());
        foreach (GameObject background in GameObject.FindGameObjectsWithTag("background"))
            background.GetComponent<SwitchBackground>().backToOriginBG();
        Play("50 Horizontal=1");
        Assert.Equal(new[] { "bgOrigin" }, Sprites());
    }

    [Fact]
    public void RightMouseButtonTurnsBackgroundsToToon()
    {
        Play("1 Mouse1");
        Assert.Equal(new[] { "bgToon" }, Sprites());
    }
}
