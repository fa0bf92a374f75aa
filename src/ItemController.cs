/*
 * Base for item tap handlers: it holds the manager, category and content item that subclasses act
 * on in Execute, and passes refresh and id lookups on to them.
 */
using UnityEngine;

public abstract class ItemController
{
	protected MainManager mainManager;
	protected MainItem mainCategory;
	protected MainContentsItem contentsItem;

	public abstract void Execute();

    public ItemController(MainManager mainManager, MainItem mainCategory, MainContentsItem contentsItem){
		this.mainManager = mainManager;
		this.mainCategory = mainCategory;
		this.contentsItem = contentsItem;
	}

	public ItemController(){}

	public void Refresh()
	{
		mainCategory.Refresh();
	}
	
	public string GetRopeId(string id){
		return mainManager.GetRopeId(id);
	}
	
	public bool CategoryIsNull()
	{
		return mainCategory == null;
	}
}
