/*
 * Turns the end-of-round coral state into a score and letter grade and presents it. Fixes are
 * counted through RegisterFix during play; CalculateAndShow sums the health of the corals that
 * survived, scales it by a multiplier from the fix count, grades it against the largest possible
 * score, then counts the numbers up on screen, spawns the matching rank letter prefab and plays a
 * grade sound. The final score and grade stay readable until ResetForNewRound clears them with the
 * fix count.
 */
using UnityEngine;
using TMPro;
using FMODUnity;

public class ScoreManager : MonoBehaviour
{
    [Header("References")]
    public Coral[] corals;
    public CoralStatusIndicator[] coralIndicators;
    public TextMeshProUGUI issuesFixedText;
    public TextMeshProUGUI scoreText;
    public Transform rankSpawnParent;

    [Header("Rank Letter Prefabs")]
    public GameObject rankS;
    public GameObject rankA;
    public GameObject rankB;
    public GameObject rankC;
    public GameObject rankD;
    public GameObject rankF;

    /// <summary>
    /// Rounded boosted score from the last CalculateAndShow; 0 after a reset.
    /// </summary>
    private int finalScore;
    [Header("FMOD Events")]
    public EventReference failFGradeEvent;
    public EventReference lowGradeEvent;
    public EventReference highGradeEvent;

    [Header("Count Up")]
    public float countUpDuration = 1.5f;
    /// <summary>
    /// Fixes made this round; it goes into both the multiplier and the displayed "issues fixed"
    /// count.
    /// </summary>
    private int fixCount;
    /// <summary>
    /// The one rank letter instance currently shown, tracked so it can be destroyed before another
    /// is spawned or on reset.
    /// </summary>
    private GameObject spawnedRank;
    /// <summary>
    /// Starts as "F" and returns to it on reset, so it reads "F" until a score has been calculated.
    /// </summary>
    private string finalGrade = "F";
    [Header("Grade Thresholds (percentage of max)")]
    [Range(0, 1)] public float thresholdS = 0.90f;
    [Range(0, 1)] public float thresholdA = 0.80f;
    [Range(0, 1)] public float thresholdB = 0.70f;
    [Range(0, 1)] public float thresholdC = 0.60f;
    [Range(0, 1)] public float thresholdD = 0.50f;

    // These can be read by the leaderboard system
    public int GetFinalScore() => finalScore;
    public string GetFinalGrade() => finalGrade;

    public void RegisterFix()
    {
        fixCount++;
    }

    /// <summary>
    /// Called by RoundManager's end sequence after the round is over; dead corals add nothing to
    /// the score but still count towards the maximum.
    /// </summary>
    public void CalculateAndShow()
    {
        // Update status display first
        if (coralIndicators != null)
        {
            foreach (CoralStatusIndicator indicator in coralIndicators)
            {
                if (indicator != null) indicator.UpdateStatus();
            }
        }

        // Sum raw coral health of all surviving corals
        float totalRawHealth = 0f;
        foreach (Coral coral in corals)
        {
            if (coral != null && !coral.IsDead())
                totalRawHealth += coral.GetHealth();
        }

        // Determine fix count multiplier
        float multiplier = GetMultiplier(fixCount);

        // Apply multiplier to raw health sum
        float boostedScore = totalRawHealth * multiplier;

        // Calculate percentage of maximum possible score for grade
        // Max possible = all corals at 100 health × multiplier of 2.0 (max from 20+ fixes)
        float totalCoralHealthCap = corals.Length * 100f;
        float maxPossibleScore = totalCoralHealthCap * 2f;
        // Example: three corals with 80, 60 and a dead one, and 10 fixes, give 140 × 1.60 = 224
        // out of 3 × 100 × 2 = 600, about 0.37, an F with the default thresholds; with no corals
        // the percentage is 0.
        float percentage = maxPossibleScore > 0f ? boostedScore / maxPossibleScore : 0f;

        string grade = GetGrade(percentage);
        

        finalScore = Mathf.RoundToInt(boostedScore);
        finalGrade = grade;

        // Start count-up animation with fix count + score
        StartCoroutine(CountUpDisplay(fixCount, finalScore));

        // Spawn rank image
        SpawnRankImage(grade);
        PlayGradeSFX(grade);
    }

        System.Collections.IEnumerator CountUpDisplay(int targetFixes, int targetScore)
        {
            // Manually drive the counter every frame instead of relying on
            // WaitForSeconds advances, so we can guarantee the exact target
            // value at the very end (avoids flooring/rounding lag).
            float elapsed = 0f;

            // Inline ease-out quadratic bend:
            // t = 1 - pow(1 - t, 2) gives a nice "ease out" curve without
            // needing to rely on AnimationCurve quirks.
            while (elapsed < countUpDuration)
            {
                elapsed += Time.deltaTime;
                float t = Mathf.Clamp01(elapsed / countUpDuration);
                float eased = 1f - Mathf.Pow(1f - t, 2f);

                int displayFixes = Mathf.RoundToInt(targetFixes * eased);
                // With targetScore 224, halfway through (t 0.5) eased is 0.75, so 168 is shown.
                int displayScore = Mathf.RoundToInt(targetScore * eased);

                if (issuesFixedText != null)
                    issuesFixedText.text = displayFixes.ToString();

                if (scoreText != null)
                    scoreText.text = displayScore.ToString();

                yield return null;
            }

            // Also covers a countUpDuration of 0 or less, where the loop never runs and the final
            // numbers appear at once.
            if (issuesFixedText != null)
                issuesFixedText.text = targetFixes.ToString();

            if (scoreText != null)
                scoreText.text = targetScore.ToString();
        }

        void SpawnRankImage(string grade)
        {
            // Destroying the previous instance first keeps a single rank letter on screen after
            // repeated calls.
            if (spawnedRank != null) Destroy(spawnedRank);

            GameObject prefab = GetRankPrefab(grade);
            if (prefab != null && rankSpawnParent != null)
            {
                spawnedRank = Instantiate(prefab, rankSpawnParent);
            }
        }

        /// <summary>
        /// Any grade string not listed falls through to the F prefab.
        /// </summary>
        GameObject GetRankPrefab(string grade)
        {
            switch (grade)
            {
                case "S": return rankS;
                case "A": return rankA;
                case "B": return rankB;
                case "C": return rankC;
                case "D": return rankD;
                default: return rankF;
            }
        }

        /// <summary>
        /// Each of the six grades GetGrade can return maps to one of three sounds, played at the
        /// world origin.
        /// </summary>
        private void PlayGradeSFX(string grade)
        {
            if (grade == "F")
            {
                RuntimeManager.PlayOneShot(failFGradeEvent, Vector3.zero);
            }
            else if (grade == "D" || grade == "C" || grade == "B")
            {
                RuntimeManager.PlayOneShot(lowGradeEvent, Vector3.zero);
            }
            else if (grade == "A" || grade == "S")
            {
                RuntimeManager.PlayOneShot(highGradeEvent, Vector3.zero);
            }
        }

    /// <summary>
    /// Each band interpolates linearly using float division, e.g. 10 fixes gives 1.55 + 1/3 × 0.15
    /// = 1.60, and 1 fix gives about 1.067.
    /// </summary>
    float GetMultiplier(int fixes)
    {
        // S-curve: undervalued below 9, overvalued in 12-15, peaks at 20+
        if (fixes <= 0) return 1.0f;                      // 0 fixes → no bonus
        else if (fixes >= 20) return 2.00f;               // 20+ → 2x
        else if (fixes >= 15) return 1.80f + (fixes - 15) / 5f * 0.20f;  // 1.80–2.00
        else if (fixes >= 12) return 1.70f + (fixes - 12) / 3f * 0.10f;  // 1.70–1.80
        else if (fixes >= 9)  return 1.55f + (fixes - 9)  / 3f * 0.15f;  // 1.55–1.70
        else if (fixes >= 6)  return 1.40f + (fixes - 6)  / 3f * 0.15f;  // 1.40–1.55
        else if (fixes >= 3)  return 1.20f + (fixes - 3)  / 3f * 0.20f;  // 1.20–1.40
        else return 1.00f + fixes / 3f * 0.20f;            // 1.00–1.20 (1-2 fixes)
    }
        /// <summary>
        /// With the defaults, 0.75 fails S and A but meets B's 0.70, giving "B"; exactly 0.90 gives
        /// "S" since the tests are inclusive.
        /// </summary>
        string GetGrade(float percentage)
        {
            if (percentage >= thresholdS) return "S";
            if (percentage >= thresholdA) return "A";
            if (percentage >= thresholdB) return "B";
            if (percentage >= thresholdC) return "C";
            if (percentage >= thresholdD) return "D";
            return "F";
        }

        /// <summary>
        /// Called from RoundManager before each new round; the texts already on screen are only
        /// overwritten by the next count-up.
        /// </summary>
        public void ResetForNewRound()
        {
            fixCount = 0;
            finalScore = 0;
            finalGrade = "F";

            if (spawnedRank != null)
            {
                Destroy(spawnedRank);
            }
        }

        /// <summary>
        /// Unlike ResetForNewRound, this keeps the count, score and grade, so only the visual rank
        /// letter goes away.
        /// </summary>
        public void ClearRankImage()
        {
            if (spawnedRank != null)
            {
                Destroy(spawnedRank);
            }
        }
}
