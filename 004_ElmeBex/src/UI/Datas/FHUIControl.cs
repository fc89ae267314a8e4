/*
 * Describes a settings form as a tree of control descriptors, built only through static factories
 * that create a descriptor, attach it to an optional parent group and set its label. The
 * descriptors hold no Windows Forms controls of their own until the settings dialog reads their
 * type, id, label and combo-box entries and stores the control it creates back in mControl.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElmeBex.UI.Datas
{
    public class FHUIControl
    {
        /// <summary>
        /// Selects which control the dialog builds; groups are the only kind whose sub-controls are
        /// laid out.
        /// </summary>
        public enum FHControlType
        {
            kGroup,
            kLabel,
            kRadioButton,
            kCheckBoxButton,
            kComboBox,
        }
        /// <summary>
        /// The parent gets the new child before its label is set; order among siblings follows call
        /// order.
        /// </summary>
        public static FHUIControl NewControlsGroup(string inLabel, string inId, FHUIControl inParentControl = null)
        {
            FHUIControl result = new FHUIControl(FHControlType.kGroup, inId);
            if (inParentControl != null)
            {
                inParentControl.AddSubControl(result);
            }
            result.mLabel = inLabel;
            return result;
        }

        public static FHUIControl NewControlLabel(string inLabel, string inId, FHUIControl inParentControl = null)
        {
            FHUIControl result = new FHUIControl(FHControlType.kLabel, inId);
            if (inParentControl != null)
            {
                inParentControl.AddSubControl(result);
            }
            result.mLabel = inLabel;
            return result;
        }
        public static FHUIControl NewControlRadioButton(string inLabel, string inId, string inParameterName, FHUIControl inParentControl = null)
        {
            FHUIControl result = new FHUIControl(FHControlType.kRadioButton, inId);
            if (inParentControl != null)
            {
                inParentControl.AddSubControl(result);
            }
            result.mLabel = inLabel;
            return result;
        }

        public static FHUIControl NewControlCheckBoxButton(string inLabel, string inId, string inParameterName, FHUIControl inParentControl = null)
        {
            FHUIControl result = new FHUIControl(FHControlType.kCheckBoxButton, inId);
            if (inParentControl != null)
            {
                inParentControl.AddSubControl(result);
            }
            result.mLabel = inLabel;
            return result;
        }

        /// <summary>
        /// Labels and ids are paired by position; the loop runs over the ids, so inComboBoxLabels
        /// needs at least as many entries. The dialog matches inCurrentValue against ids, not
        /// labels.
        /// </summary>
        public static FHUIControl NewControlComboBox(string inLabel
            , string[] inComboBoxLabels, string[] inComboBoxIds, string inId
            , string inCurrentValue, FHUIControl inParentControl = null)
        {
            FHUIControl result = new FHUIControl(FHControlType.kComboBox, inId);
            if (inParentControl != null)
            {
                inParentControl.AddSubControl(result);
            }
            result.mLabel = inLabel;
            for (int counter = 0; counter < inComboBoxIds.Length; counter++)
            {
                result.AddCBControlLabel(inComboBoxLabels[counter], inComboBoxIds[counter]);
            }
            result.mCBCurrentValue = inCurrentValue;
            return result;
        }
        /// <summary>
        /// Set to true in the constructor.
        /// </summary>
        public bool CanBeEmpty { get; set; }

        private void AddSubControl(FHUIControl inControl)
        {
            mSubControls.Add(inControl);
        }

        /// <summary>
        /// Private, so descriptors come only from the factories; every list starts empty, never
        /// null.
        /// </summary>
        private FHUIControl(FHControlType inControlType, string inControlBaseId)
        {
            mSubControls = new List<FHUIControl>();
            mCBControlLabels = new List<string>();
            mCBControlIds = new List<string>();
            mControlType = inControlType;
            CanBeEmpty = true;
            mBaseControlId = inControlBaseId;
        }

        private void AddCBControlLabel(string inLabel, string inId)
        {
            mCBControlLabels.Add(inLabel);
            mCBControlIds.Add(inId);
        }

        /// <summary>
        /// Public fields written by the factories and read by the dialog; mControl stays null until
        /// the dialog builds the control.
        /// </summary>
        public FHControlType mControlType;
        public string mBaseControlId;
        public Control mControl;
        public string mLabel;
        public List<string> mCBControlLabels;
        public List<string> mCBControlIds;
        public string mCBCurrentValue;
        public List<FHUIControl> mSubControls;
    }
}
