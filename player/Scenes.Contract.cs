using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The daily contract window that slides in over the menu (DailyContract), and the privacy
        /// policy button that shows once the SDK has the policy (PolicyManager).
        /// </summary>
        static void MenuContract(Transform canvas, Transform main)
        {
            var contract = Kit.Ui("DailyContract", canvas).AddComponent<DailyContract>();
            contract.GuiContainer = new[] { main.gameObject };
            contract.DailyButton = Kit.Button(canvas, "DailyButton", contract.OpenMenu).gameObject;
            contract.Menu = Kit.Ui("Contract", contract.transform, false);
            var paper = Kit.Ui("Paper", contract.Menu.transform);
            Kit.Label(paper.transform, "Text", "Daily contract: drive the line on time");
            contract.contractMove = paper.AddComponent<TweenTransform>();
            // The slide stays off until something enables it. It then moves Paper from Hidden to
            // Shown in half a second.
            contract.contractMove.enabled = false;
            contract.contractMove.duration = 0.5f;
            contract.contractMove.from = Kit.Ui("Hidden", contract.Menu.transform).transform;
            // Hidden sits 1000 units below Shown, off the screen.
            contract.contractMove.from.localPosition = new Vector3(0f, -1000f, 0f);
            contract.contractMove.to = Kit.Ui("Shown", contract.Menu.transform).transform;
            Kit.Button(paper.transform, "Agree", contract.Agree);
            contract.AgreeImage = Kit.Label(paper.transform, "Signed", "Signed").gameObject;
            // The "Signed" mark starts hidden and shows only after agreeing.
            contract.AgreeImage.SetActive(false);
            contract.ResumeButton = Kit.Button(paper.transform, "Resume", contract.Close, false).gameObject;

            var policy = Kit.Ui("Policy", main).AddComponent<PolicyManager>();
            // The policy button lives inside the Policy object under the main screen.
            policy.PolicyBtn = Kit.Button(policy.transform, "PrivacyPolicy", policy.OpenPolicy, false).gameObject;
        }
    }
}
