/*
 * Marks a member as a setting with enabled, required and visible flags and a title; all flags
 * default to true and the title comes from StringTable.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Applicable to nearly every target, allowed several times per target, and not inherited by
/// derived classes.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false), ComVisible(true)]
sealed class SettingAttribute : Attribute {
    bool enabled, required;
    string title;
    bool visible;

    public SettingAttribute() {
        enabled = true;
        required = true;
        title = StringTable.nl(-955847459);
        visible = true;
    }

    /// <summary>
    /// Values are exposed through get and set methods rather than properties, so attribute syntax
    /// cannot set them by name; they change only on an instance obtained at run time.
    /// </summary>
    public bool GetEnabled() {
        return enabled;
    }

    public void SetEnabled(bool value) {
        enabled = value;
    }

    public bool GetRequired() {
        return required;
    }

    public void SetRequired(bool value) {
        required = value;
    }

    public string GetTitle() {
        return title;
    }

    public void SetTitle(string value) {
        title = value;
    }

    public bool GetVisible() {
        return visible;
    }

    public void SetVisible(bool value) {
        visible = value;
    }
}
