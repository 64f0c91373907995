/*
 * Shared helpers for scene loading, local positions, leader portraits and a counting animation.
 * PiecesAnimation is a coroutine, so the caller must start it with StartCoroutine.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameTools
{
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Changes only local y, keeping local x and z.
    /// </summary>
    public static void SetLocalY(this Transform transform, float y)
    {
        Vector3 position = transform.localPosition;
        position.y = y;
        transform.localPosition = position;
    }

    public static void SetLeaderImage(Image image, int leaderType)
    {
        // The sprite name joins "Leader" and the number, for example "Leader2".
        image.sprite = new Sprite { name = "Leader" + leaderType };
    }

    public static void SetLeaderImage(Image image, LeaderInstance leader)
    {
        SetLeaderImage(image, leader.LeaderType);
    }

    /// <summary>
    /// Flies up to 10 pieces from one point to the other (the other way when not gain) and counts
    /// parent's text up or down by their share of amount as each lands.
    /// </summary>
    public static IEnumerator PiecesAnimation(Transform parent, Vector3 from, Vector3 to, Vector3 offset, int amount, bool gain)
    {
        // parent must carry a TMP_Text whose text is a number. Text that does not parse counts as
        // 0.
        TMP_Text text = parent.GetComponent<TMP_Text>();
        // An amount of 0 or less gives no pieces, so only the final wait runs.
        int pieces = Mathf.Min(amount, 10);
        for (int i = 0; i < pieces; i++)
        {
            // The remainder goes to the first pieces. For example, 23 gives 10 pieces: the first 3
            // carry 3 and the other 7 carry 2, which totals 23.
            int share = (amount / pieces + (i < amount % pieces ? 1 : 0)) * (gain ? 1 : -1);
            GameObject piece = new GameObject("Piece");
            piece.AddComponent<Image>();
            piece.transform.SetParent(parent);
            // A single random factor scales the whole offset, so pieces spread along the offset's
            // direction.
            piece.transform.position = (gain ? from : to) + offset * Random.Range(-1f, 1f);
            LeanTween.move(piece, gain ? to : from, 0.4f).setOnComplete(() =>
            {
                int count;
                int.TryParse(text.text, out count);
                text.text = (count + share).ToString();
                Object.Destroy(piece);
            });
            yield return new WaitForSeconds(0.05f);
        }
        // Waits as long as one flight, so the last piece lands before the coroutine ends.
        yield return new WaitForSeconds(0.4f);
    }
}
