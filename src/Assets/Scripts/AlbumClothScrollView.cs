/*
 * Connects the clothes list of the KakinItemController on the GameManager object to an
 * InfiniteScroll. OnPostSetupItems hooks OnUpdateItem, clamps the parent ScrollRect and sizes the
 * content. OnUpdateItem fills each item object through its DetailClothButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumClothScrollView : UnityEngine.EventSystems.UIBehaviour, IInfiniteScrollSetup {
    private KakinItemController kakinItemController;
    public void OnPostSetupItems() {
        InfiniteScroll infScrollComponent = GetComponent<InfiniteScroll>();
        infScrollComponent.onUpdateItem.AddListener(OnUpdateItem);
        
        this.GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
        
        RectTransform rectTransform = this.GetComponent<RectTransform>();
        
        Vector2 sizeDelta = rectTransform.sizeDelta;
        // Content width is one ItemScale per entry, so an ItemScale of 120 with 5 clothes gives a
        // width of 600.
        sizeDelta.x = (infScrollComponent.ItemScale+0) * this.kakinItemController.girlStepClothesDataList.Count;
        rectTransform.sizeDelta = sizeDelta;
    }
    
    public void OnUpdateItem( int itemCount, GameObject obj ) {
        kakinItemController = GameObject.FindGameObjectWithTag( "GameManager" ).GetComponent<KakinItemController>();
        // Indexes outside the list hide the item object instead of filling it.
        if( itemCount < 0 || itemCount >= this.kakinItemController.girlStepClothesDataList.Count) {
            obj.SetActive( false );
        } else {
            obj.SetActive( true );
            DetailClothButton detailAlbumClothButton = obj.GetComponentInChildren<DetailClothButton>();
            detailAlbumClothButton.UpdateItem( itemCount, ( KakinClothesItemData )this.kakinItemController.girlStepClothesDataList[itemCount] );
        }
    }
}
