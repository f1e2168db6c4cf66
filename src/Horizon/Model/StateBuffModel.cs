/*
 * State buff definition adding an animation name, a state type and an integer percentage.
 */
using UnityEngine;

namespace Horizon.Model
{
    public class StateBuffModel : BaseBuffModel
    {
        public string animation;
        public StateBuffType stateBuffType;
        public int addBloodPercent;
        public StateBuffModel()
        {

        }
    }
}
