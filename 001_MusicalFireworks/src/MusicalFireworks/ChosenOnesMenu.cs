/*
 * Shows one button per chosen firework. Sync hides every child, then shows each child named
 * "Button " plus a chosen index, sets its sprite to that firework's icon, and enables its inner
 * "Image" only for the index the scene controller has selected. Sync runs on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MusicalFireworks
{
    public class ChosenOnesMenu : MonoBehaviour
    {
        public FireworkDatabase fireworkDatabase;
        public ActionSceneController sceneController;

        // Use this for initialization
        void OnEnable()
        {
            Sync();
        }

        public void Sync()
        {
            Transform trans = transform;
            for(int i = 0; i < trans.childCount; ++i)
            {
                trans.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < CustomizeFireworksMenu.chosenOnes.Count; ++i)
            {
                // A child must exist for each chosen index, e.g. chosen index 3 needs a child
                // named "Button 3".
                Transform child = trans.Find("Button " + CustomizeFireworksMenu.chosenOnes[i]);
                child.gameObject.SetActive(true);
                Transform buttonImage = child.transform.Find("Image");
                child.GetComponent<Image>().sprite = fireworkDatabase.fireworks[CustomizeFireworksMenu.chosenOnes[i]].Icon;
                buttonImage.GetComponent<Image>().enabled = sceneController.SelectChosenOne == CustomizeFireworksMenu.chosenOnes[i];
            }
        }

    }
}
