using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's scene is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly TyperController typer;
    private readonly StringWriter errors = new StringWriter();

    public GameTests()
    {
        System.Console.SetError(errors);
        Game.LoadScene();
        typer = UnityEngine.Object.FindObjectsOfType<TyperController>()[0];
    }

    private static void Frames(int count, float deltaTime = 0.5f)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Frame(deltaTime, "");
        }
    }

    private static GameObject[] Squares(bool right) =>
        GameObject.FindGameObjectsWithTag("Square").Where(s => s.transform.position.x > 0f == right).ToArray();

    private static GameObject Spawn(GameObject prefab, float x, float y) =>
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);

    [Fact]
    public void WordBankHandsOutEachListedWordOnceInLowercase()
    {
        // Reads the list from a fresh WordBank, so it is the field's initial contents, not what
        // the scene's bank has left.
        var listed = (List<string>)typeof(WordBank).GetField("originalWords", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(new WordBank());
        List<string> handedOut = Enumerable.Range(0, 120).Select(_ => typer.wordBank.GetWord()).ToList();

        Assert.Equal(120, listed.Count);
        Assert.Equal(listed.Select(w => w.ToLower()).OrderBy(w => w), handedOut.OrderBy(w => w));
        // Since the sorted lists match, 'physics' also occurs twice in the list after lowercasing,
        // and the bank keeps duplicates.
        Assert.Equal(2, handedOut.Count(w => w == "physics"));
        Assert.Equal("", typer.wordBank.GetWord());
    }

    [Fact]
    public void TypingTheFirstLetterRemovesItAndNothingElseDoes()
    {
        PlayerLoop.Frame(0.1f, "");
        string word = typer.wordOutput.text;
        Assert.NotEmpty(word);

        PlayerLoop.Frame(0.1f, word.Substring(0, 1));
        string rest = word.Substring(1);
        Assert.Equal(rest, typer.wordOutput.text);

        string first = rest.Substring(0, 1);
        // Expected no-ops: a wrong letter ('b' when the next one is 'a'), the right letter in
        // upper case, the right letter twice in one frame, and a backspace.
        foreach (string keys in new[] { first == "a" ? "b" : "a", first.ToUpper(), first + first, "\b" })
        {
            PlayerLoop.Frame(0.1f, keys);
            Assert.Equal(rest, typer.wordOutput.text);
        }
    }

    [Fact]
    public void FinishingAWordAttacksThrowsAndShowsTheNextWord()
    {
        typer.player.transform.localScale = new Vector3(-1f, 1f, 1f);
        PlayerLoop.Frame(0.01f, "");
        string word = typer.wordOutput.text;
        // Read before typing: the test expects the word shown after this one to be the last entry
        // of the bank's remaining list.
        string next = ((List<string>)typeof(WordBank).GetField("workingWords", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(typer.wordBank)).Last();
        foreach (char letter in word)
        {
            PlayerLoop.Frame(0.01f, letter.ToString());
        }

        Assert.True(typer.playerAnimator.GetBool("Attack"));
        Transform projectile = UnityEngine.Object.FindObjectsOfType<Projectile>().Single().transform;
        Assert.Equal(typer.player.transform.position, projectile.position);
        Assert.Equal(-1f, System.Math.Sign(projectile.localScale.x));
        Assert.Equal(next, typer.wordOutput.text);

        // The attack flag is expected to survive one 0.25 s frame and be cleared by the next.
        Frames(1, 0.25f);
        Assert.True(typer.playerAnimator.GetBool("Attack"));
        Frames(1, 0.25f);
        Assert.False(typer.playerAnimator.GetBool("Attack"));
    }

    [Fact]
    public void ProjectileFliesItsLifetimeAndDestroysOnlySquares()
    {
        GameObject flying = Spawn(typer.projectilePrefab, 0f, 20f);
        flying.transform.localScale = new Vector3(-1f, 1f, 1f);
        Frames(2);
        // Moving from x = 0 to -10 over two 0.5 s frames means 10 units a second, leftward with
        // the negative x scale.
        Assert.Equal(-10f, flying.transform.position.x, 3);
        Frames(4);
        // Still there at 3 s and gone at 3.5 s, so the expected lifetime falls in between.
        Assert.True(flying);
        Frames(1);
        Assert.False(flying);

        GameObject enemy = Spawn(typer.enemyPrefab, 3f, 5f);
        GameObject shot = Spawn(typer.projectilePrefab, 2.5f, 5f);
        GameObject other = Spawn(typer.projectilePrefab, -3f, 5f);
        GameObject untouched = Spawn(typer.projectilePrefab, -2.5f, 5f);
        // The enemy and shot are 0.5 apart, within the one-unit touch, so both go; the other two
        // projectiles also touch but survive.
        Frames(1, 0.01f);
        Assert.False(enemy);
        Assert.False(shot);
        Assert.True(other);
        Assert.True(untouched);
    }

    [Fact]
    public void EnemyWalksToThePlayerAndFacesIt()
    {
        GameObject right = Spawn(typer.enemyPrefab, 3f, -2.31f);
        GameObject above = Spawn(typer.enemyPrefab, 0f, 1f);
        Frames(1);

        // The expected positions match speed 1 for one 0.5 s frame, heading toward the player at
        // (0, -2.31).
        Assert.Equal(2.5f, right.transform.position.x, 3);
        Assert.Equal(-1f, right.transform.localScale.x);
        Assert.Equal(0.5f, above.transform.position.y, 3);
        Assert.Equal(1f, above.transform.localScale.x);
    }

    [Fact]
    public void EnemySpawnerSpawnsOnTheRightEachInterval()
    {
        Frames(7);
        Assert.Empty(Squares(right: true));
        Frames(1);
        // The first right-side square appears on the frame reaching 4 s and the second on the
        // frame reaching 7.5 s.
        Assert.Equal(new Vector3(8f, -2.31f, 0f), Squares(right: true).Single().transform.position);
        Frames(6);
        Assert.Single(Squares(right: true));
        Frames(1);
        Assert.Equal(2, Squares(right: true).Length);
    }

    [Fact]
    public void TyperControllerSpawnsAtItsSpawnPointOrLogsWithoutOne()
    {
        Frames(6);
        Assert.Empty(Squares(right: false));
        Frames(1);
        Assert.Equal(typer.spawnPoint.position, Squares(right: false).Single().transform.position);

        typer.spawnPoint = null;
        Frames(7);
        Assert.Single(Squares(right: false));
        Assert.Contains("EnemyPrefab or SpawnPoint is not assigned in the inspector.", errors.ToString());
    }

    [Fact]
    public void PlayerTurnsToTheNearestSquare()
    {
        Transform player = typer.player.transform;
        player.localScale = new Vector3(-1f, 1f, 1f);
        Frames(1);
        Assert.Contains("No objects with the tag 'Square' found in the scene!", errors.ToString());
        Assert.Equal(-1f, player.localScale.x);

        Spawn(typer.enemyPrefab, 3f, -2.31f);
        // Short frames keep the enemies almost still; the one at -2 is nearer than the one near 3,
        // so the player turns left.
        Frames(1, 0.01f);
        Assert.Equal(1f, player.localScale.x);

        Spawn(typer.enemyPrefab, -2f, -2.31f);
        Frames(1, 0.01f);
        Assert.Equal(-1f, player.localScale.x);
    }
}
