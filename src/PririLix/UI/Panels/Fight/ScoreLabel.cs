/*
 * Text field PanelFight fills with "SCORE" and the kill-points total.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
    public class ScoreLabel : BaseElement<PanelFight>
    {
        public Text Label;
    }
}
