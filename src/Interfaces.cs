/*
 * Contracts used across the program: callbacks taking JSON text, animation, positions, curve
 * evaluation, hash serialization, in-app products, saved models, states, social posting and
 * stores. ISocialServiceWithImageSupport extends ISocialService, so an implementer of the image
 * variant must also offer text-only posting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IAidCallback {
	void CallbackAction(string iJsonParameters);
}

public interface IAnimatable {
	void PlayAnimation(string animationName);
}

public interface IChasable {
	Vector3 chasePosition { get; }
}

public interface IEvaluatable {
	Vector3 Evaluate(float t);
}

public interface IGenericProperty {
	string propertyName { get; }
}

public interface IHashSerializable {
	IDictionary ToHash();
	void LoadHash(IDictionary source);
}

public interface IIAPProduct {
	/// <summary>
	/// Native handle to the product, next to its identifier and localized title, description and
	/// price.
	/// </summary>
	IntPtr ptr { get; }
	string productIdentifier { get; }
	string localizedTitle { get; }
	string localizedDescription { get; }
	string formattedPrice { get; }
}

public interface IIAPProductsRequest {
	bool isDone { get; }
	IIAPProduct GetProduct(string productId);
}

public interface ILocalizable {
	IEnumerable<string> localizeKeys { get; }
}

public interface IModel {
	string GetSaveKey();
	void OnInitialize();
	object OnSave();
	void OnLoad(object o);
}

/// <summary>
/// Unlike IState, this declares only an entry call with parameters and no exit call.
/// </summary>
public interface ISelfEnterState {
	void OnSelfEnter(Hashtable parameters);
}

public interface ISocialService {
	/// <summary>
	/// The callback receives a bool once the post completes.
	/// </summary>
	void PostText(string text, Action<bool> callback);
}

public interface ISocialServiceWithImageSupport : ISocialService {
	void PostTextWithImage(string text, Texture2D image, Action<bool> callback);
}

public interface IState {
	void OnEnter(Hashtable parameters);
	void OnExit();
}

public interface IStore {
	bool ready { get; }
	IStoreProduct GetProduct(string id);
	void RefreshProducts();
}

public interface IStoreProduct {
	string id { get; }
	string title { get; }
	string description { get; }
	string price { get; }
	void Buy();
}

public interface ITouchable {
	void Touch();
}

public interface ITutorialPhase {
	int id { get; }
}
