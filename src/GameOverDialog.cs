/*
 * Drives an end-of-level dialog: Start caches child objects by name, Show activates the dialog
 * with the success or failure background plus the restart button, and the setters write results
 * into text meshes. Start must run before Show or any setter, since they use these cached
 * references. The headshot count is also kept as an int so it can be read back.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour {

    GameObject bg_fail;
    GameObject bg_complete;
    public DialogButton nextButton;
    public DialogButton restartButton;
    TextMesh text_headshot_value;
    TextMesh text_reward_value;
    TextMesh text_target_objective;
    TextMesh text_total_points_value;
    int headshots;
    // Use this for initialization
    void Start() {
        // Children are found by exact name; if one is missing, FindChild returns null and the
        // following access throws.
        bg_fail = transform.FindChild("gameover_failed_bg").gameObject;
        bg_complete = transform.FindChild("gameover_complete_bg").gameObject;
        nextButton = transform.FindChild("gameover_button_next").GetComponent<DialogButton>();
        restartButton = transform.FindChild("gameover_button_restart").GetComponent<DialogButton>();
        text_headshot_value = transform.FindChild("text_headshot_value").GetComponent<TextMesh>();
        text_reward_value = transform.FindChild("text_reward_value").GetComponent<TextMesh>();
        text_target_objective = transform.FindChild("text_target_objective").GetComponent<TextMesh>();
        text_total_points_value = transform.FindChild("text_total_points_value").GetComponent<TextMesh>();
    }
    public void Show(bool success)
    {
        gameObject.SetActive(true);
        // Both backgrounds are switched off first, so repeated calls leave only the one matching
        // success visible.
        bg_fail.SetActive(false);
        bg_complete.SetActive(false);
        if (success)
        {
            bg_complete.SetActive(true);
        }
        else
        {
            bg_fail.SetActive(true);
        }
        restartButton.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void SetHeadshotText(int value)
    {
        // Kept alongside the label so GetHeadshots can return it; passing 3 shows "3".
        headshots = value;
        text_headshot_value.text = (value + "");
    }
    public int GetHeadshots()
    {
        return headshots;
    }
    public void SetRewardValue(string value)
    {
        text_reward_value.text = value;
    }
    public void SetTargetObjectiveText(string value)
    {
        text_target_objective.text = value;
    }
    public void SetTotalPoints(string value)
    {
        text_total_points_value.text = value;
    }
}
