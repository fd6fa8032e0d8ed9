/*
 * Builds the scene, wires the controller's fields to its objects and hands the live ones to
 * PlayerLoop, which sends Awake. Main then loops: it collects buffered keys, advances one 1/60 s
 * frame and redraws one console row of sprite positions under the current word and attack flag.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity's editor and player do: builds the scene, runs the frames in
/// real time and draws a plain text stand-in for the renderer.
/// </summary>
public static class Game
{
    public static void LoadScene()
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<SpriteRenderer>();
        player.transform.position = new Vector3(0f, -2.31f, 0f);

        var enemy = new GameObject("Enemy") { tag = "Square" };
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Collider2D>();
        enemy.AddComponent<EnemyMovement>().speed = 1f;

        var projectile = new GameObject("Projectile");
        projectile.AddComponent<SpriteRenderer>();
        projectile.AddComponent<Collider2D>();
        projectile.AddComponent<Projectile>();

        var spawnPoint = new GameObject("SpawnPoint");
        spawnPoint.transform.position = new Vector3(-8f, -2.31f, 0f);

        var wordBank = new GameObject("WordBank");
        var word = new GameObject("Word");
        var game = new GameObject("Game");
        TyperController typer = game.AddComponent<TyperController>();
        typer.wordBank = wordBank.AddComponent<WordBank>();
        typer.wordOutput = word.AddComponent<Text>();
        typer.playerAnimator = player.AddComponent<Animator>();
        typer.player = player;
        typer.projectilePrefab = projectile;
        typer.projectileSpawnPoint = player.transform;
        typer.enemyPrefab = enemy;
        typer.spawnPoint = spawnPoint.transform;
        // As the editor sets a [SerializeField] field.
        typeof(EnemySpawner).GetField("enemyPrefab", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(game.AddComponent<EnemySpawner>(), enemy);

        // Load clears the scene and keeps only these five objects, so the enemy and projectile
        // stay outside it as prefabs that get no Start or Update until Instantiate copies them.
        PlayerLoop.Load(player, spawnPoint, wordBank, word, game);
    }

    public static void Main()
    {
        LoadScene();
        TyperController typer = UnityEngine.Object.FindObjectsOfType<TyperController>()[0];
        Console.Clear();
        Console.CursorVisible = false;
        while (true)
        {
            string typed = "";
            // Every key buffered since the last frame goes into one string, so quick presses reach
            // the same frame together.
            while (Console.KeyAvailable)
            {
                typed += Console.ReadKey(true).KeyChar;
            }
            PlayerLoop.Frame(1f / 60f, typed);

            // x from -9 to 9, four columns a unit.
            char[] line = Enumerable.Repeat('_', 73).ToArray();
            foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            {
                Transform t = sprite.transform;
                // Example: x = 0 maps to column 36, the spawn point at -8 to column 4 and x = 9 to
                // 72; anything further out is not drawn.
                int column = (int)MathF.Round((t.position.x + 9f) * 4f);
                if (column >= 0 && column < line.Length)
                {
                    // A later sprite in the same column overwrites an earlier one; the player
                    // shows as '<' when its x scale is negative.
                    line[column] = sprite.CompareTag("Player") ? (t.localScale.x < 0f ? '<' : '>')
                        : sprite.CompareTag("Square") ? '#' : '*';
                }
            }
            Console.SetCursorPosition(0, 0);
            // The screen is overwritten in place, not cleared, so padding to 40 blanks out what a
            // longer earlier line left behind.
            Console.WriteLine($"Type: {typer.wordOutput.text}".PadRight(40));
            Console.WriteLine($"Attack: {typer.playerAnimator.GetBool("Attack")}".PadRight(40));
            Console.WriteLine(new string(line));
            Console.WriteLine("# enemy   * projectile   Ctrl+C quits");
            // The frame always advances by 1/60 s whatever time really passed, and 1000 / 60 is 16
            // ms in integer division.
            Thread.Sleep(1000 / 60);
        }
    }
}
