/*
 * Runs a typing game loop: each frame it reads one typed character, counts down an enemy spawn
 * timer and turns the player toward the nearest object tagged Square. A character that matches the
 * start of the remaining word is removed from the on-screen text. Emptying the word plays an
 * attack animation, launches a projectile in the player's facing direction and draws the next word
 * from WordBank. ThrowProjectile reads the facing that LookAtNearestSquare writes to the player's
 * scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TyperController : MonoBehaviour
{
    public WordBank wordBank;
    public Text wordOutput;
    public Animator playerAnimator;
    public GameObject player;
    // Projectile throwing variables
    public GameObject projectilePrefab;       // Reference to the projectile prefab
    public Transform projectileSpawnPoint;    // Where the projectile will spawn

    private string remainingWord = string.Empty;
    private string currentWord = string.Empty;
    private SpriteRenderer playerSpriteRenderer;

    public float enemyInterval = 3.5f;        // Interval between spawns
    public GameObject enemyPrefab;            // Enemy prefab
    public Transform spawnPoint;              // Spawn point for enemies

    private float enemyTimer;                  // Timer to track spawn intervals

    void Start()
    {
        SetCurrentWord();
        enemyTimer = enemyInterval;

        if (player != null)
        {
            playerSpriteRenderer = player.GetComponent<SpriteRenderer>();
            if (playerSpriteRenderer == null)
            {
                Debug.LogError("Player object does not have a SpriteRenderer component.");
            }
        }
        else
        {
            Debug.LogError("Player object reference is not set.");
        }
    }

    private void Update()
    {
        // Input runs before LookAtNearestSquare, so a projectile thrown this frame copies the
        // facing set on the previous frame.
        CheckInput();
        HandleEnemySpawn();
        LookAtNearestSquare();
    }

    #region Word Management

    private void SetCurrentWord()
    {
        // Depends on WordBank's Awake having filled its list; once the bank runs out, this gives
        // an empty word that no key can match.
        currentWord = wordBank.GetWord();
        SetRemainingWord(currentWord);
    }

    private void SetRemainingWord(string newString)
    {
        remainingWord = newString;
        wordOutput.text = remainingWord;
    }

    #endregion

    #region Input Handling

    private void CheckInput()
    {
        if (Input.anyKeyDown)
        {
            string keyPressed = Input.inputString;

            // Input.inputString holds every character typed this frame, so two keys in the same
            // frame give a length of 2 and both are ignored.
            if (keyPressed.Length == 1)
            {
                EnterLetter(keyPressed);
            }
        }
    }
    #endregion

    #region Gameplay Actions

    private void EnterLetter(string typedLetter)
    {
        if (IsCorrectLetter(typedLetter))
        {
            RemoveLetter();

            if (IsWordComplete())
            {
                PlayAttackAnimation();

                ThrowProjectile();
                SetCurrentWord();
            }
        }
    }


    private bool IsCorrectLetter(string letter)
    {
        // An index of 0 means remainingWord starts with the letter, compared ordinally and so
        // case-sensitively: with "ear" left, "e" gives 0 and matches, while "a" gives 1 and does
        // not; on an empty word every letter gives -1.
        return remainingWord.IndexOf(letter, System.StringComparison.Ordinal) == 0;
    }

    private void RemoveLetter()
    {
        // Removing index 0 needs a non-empty word, which IsCorrectLetter guarantees by matching
        // the first character.
        string updatedWord = remainingWord.Remove(0, 1);
        SetRemainingWord(updatedWord);
    }

    private bool IsWordComplete()
    {
        return remainingWord.Length == 0;
    }

    private void PlayAttackAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("Attack", true);
            StartCoroutine(ResetAttackBoolAfterDelay());
        }
    }

    private IEnumerator ResetAttackBoolAfterDelay()
    {
        yield return new WaitForSeconds(0.3f);
        playerAnimator.SetBool("Attack", false);
    }

    #endregion

    #region Spawning

    private void HandleEnemySpawn()
    {
        enemyTimer -= Time.deltaTime;

        if (enemyTimer <= 0f)
        {
            SpawnEnemy();
            // Resetting to the full interval instead of adding it drops any overshoot, so at most
            // one enemy spawns per frame.
            enemyTimer = enemyInterval;
        }
    }

    private void SpawnEnemy()
    {
        if (enemyPrefab != null && spawnPoint != null)
        {
            Instantiate(enemyPrefab, spawnPoint.position, Quaternion.identity);
        }
        else
        {
            Debug.LogError("EnemyPrefab or SpawnPoint is not assigned in the inspector.");
        }
    }

    #endregion

    #region Projectile Handling

    private void ThrowProjectile()
    {
        if (projectilePrefab != null && projectileSpawnPoint != null)
        {
            // Instantiate the projectile
            GameObject projectile = Instantiate(projectilePrefab, projectileSpawnPoint.position, Quaternion.identity);

            // Only x is copied from the player, giving ±1 after LookAtNearestSquare has run;
            // Projectile reads its sign to fly right or left.
            Vector3 projectileScale = projectile.transform.localScale;
            projectileScale.x = player.transform.localScale.x; // Match the player's scale
            projectile.transform.localScale = projectileScale;

        }
        else
        {
            Debug.LogError("ProjectilePrefab or ProjectileSpawnPoint is not assigned.");
        }
    }
    #endregion

    #region Player LookAt
    private void LookAtNearestSquare()
    {
        GameObject nearestSquare = GetNearestSquare();
        if (nearestSquare == null || playerSpriteRenderer == null)
        {
            return;
        }


        Vector3 directionToSquare = nearestSquare.transform.position - player.transform.position;

        // The scale is set to exactly ±1 rather than keeping its old size; an equal x leaves the
        // facing unchanged.
        if (directionToSquare.x < 0f) // Square is to the left
        {
            player.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (directionToSquare.x > 0f) // Square is to the right
        {
            player.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    private GameObject GetNearestSquare()
    {
        GameObject[] squares = GameObject.FindGameObjectsWithTag("Square");
        // Logs an error and returns null on every frame with no Square present, which makes
        // LookAtNearestSquare return early.
        if (squares.Length == 0)
        {
            Debug.LogError("No objects with the tag 'Square' found in the scene!");
            return null;
        }

        GameObject nearestSquare = null;
        float closestDistance = Mathf.Infinity;

        // On a tie the earlier array entry wins, because the comparison is strict.
        foreach (GameObject square in squares)
        {
            float distance = Vector3.Distance(player.transform.position, square.transform.position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                nearestSquare = square;
            }
        }

        return nearestSquare;
    }
    #endregion
}
