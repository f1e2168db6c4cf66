/*
 * Collects distinct view names for the panel this component sits on, filled once from the
 * inspector array by Init and extendable later through AddBindView.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SQUIPanel))]
public class BindSectionViewContainer : MonoBehaviour {
    public string[] bindSectionViews;
    bool _IsInit = false;
    List<string> _bindSectionViewList = new List<string>();
    public List<string> _bindTempSectionViewList = new List<string>();
    public List<string> BindSectionViewList {
        get {
            return _bindSectionViewList;
        }
    }

    public void Init() {
        // Makes Init run only once, so repeated calls never re-add the array.
        if (_IsInit) {
            return;
        }
        _IsInit = true;
        if (bindSectionViews != null) {
            for (int i = 0; i < bindSectionViews.Length; i++) {
                AddBindView(bindSectionViews[i]);
            }
        }
    }

    public void AddBindView(string otherViewName) {
        // Drops the host GameObject's own name and null or empty names; Contains below prevents
        // duplicates.
        if (otherViewName == gameObject.name || string.IsNullOrEmpty(otherViewName)) {
            return;
        }
        if (!_bindSectionViewList.Contains(otherViewName)) {
            _bindSectionViewList.Add(otherViewName);
        }
    }
}
