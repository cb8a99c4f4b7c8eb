/*
 * Keeps one saved value under a key, together with the value it held before the most recent Save.
 * Save stores that earlier value in PlayerPrefs under the key prefixed with "old_" and passes the
 * new value to SavesManager.SaveParameter, and OldValue reads the prefixed entry back when nothing
 * is cached in memory.
 */
using System;
using UnityEngine;
using ValueType = SavesManager.ValueType;


public class PlayfabStoredValue {
    private string _key;
    private ValueType _type;
    private System.Action<object> _valueFixedCallBack;

    private object _oldValue;

    private object OldValue {
        get {
            // A cached value skips the PlayerPrefs read; a type outside the three cases leaves it
            // null, so every later read retries.
            if (_oldValue != null) {
                return _oldValue;
            }
            
            
            switch (_type) {
                case ValueType.Int:
                    _oldValue = PlayerPrefs.GetInt("old_" + _key);
                    break;
                case ValueType.Float:
                    _oldValue = PlayerPrefs.GetFloat("old_" + _key);
                    break;
                case ValueType.String:
                    _oldValue = PlayerPrefs.GetString("old_" + _key);
                    break;
            }
            
            return _oldValue;
        }
    }


    private object _value;

    public PlayfabStoredValue(string key, ValueType type, object value) {
        _value = value;
        _key = key;
        _type = type;
    }

    public void Save(object value, Action<object> valueFixedCallBack) {
        // The previous value becomes the old one, and its unboxing cast must match _type: an Int
        // key holding a boxed float throws InvalidCastException.
        _oldValue = _value;
        _valueFixedCallBack = valueFixedCallBack;

        switch (_type) {
            case ValueType.Int:
                PlayerPrefs.SetInt("old_" + _key, (int)_oldValue);
                break;
            case ValueType.Float:
                PlayerPrefs.SetFloat("old_" + _key, (float)_oldValue);
                break;
            case ValueType.String:
                PlayerPrefs.SetString("old_" + _key, _oldValue.ToString());
                break;
        }

        _value = value;
        SavesManager.SaveParameter(_key, value);
    }
}
