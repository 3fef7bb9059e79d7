/*
 * Holds the gender layout mode that PartsContoller.Start reads from ModelController. Awake
 * publishes this component as MainGenderController for the static lookups.
 */
using UnityEngine;

namespace ORG
{
    public class GenderController : MonoBehaviour
    {
        public enum GenderTypes
        {
            QuickBothMaleFemale, FemaleInternalOnly, MaleInternalOnly
        }

        public GenderTypes setactiveGender;
        public static GenderController MainGenderController;

        void Awake()
        {
            MainGenderController = this;
        }
    }
}
