/*
 * Builds one indicator image per page under this object and marks the current page with the
 * selected sprite. Setup creates the indicators and stores the page count. SetCurrentPage then
 * swaps the sprites. Both rely on IsWithinRange, which rejects page numbers outside 0 to total
 * minus one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pagination 을 만들어줌.
/// </summary>
public class Pagination : MonoBehaviour {

    /// <summary>
    /// 페이지가 가르키고 있지 않은경우 Sprite Texture
    /// </summary>
    public Sprite UnselectedSprite;

    /// <summary>
    /// 현재 페이지가 가르키는 Sprite Texture
    /// </summary>
    public Sprite SelectedSprite;

    /// <summary>
    /// 페이지네이션 표시를 위한 GameObject 프리팹.
    /// 페이지 인디게이터가 됨.
    /// </summary>
    public GameObject PaginationIndigator;

    private int mCurrentPage;
    private int mTotalPage;
    private List<Image> mPaginationImages;

    // Use this for initialization
    void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Pagination을 설정하는 전체 함수
    /// </summary>
    /// <param name="totalPage">페이지 전체 수</param>
    /// <param name="currentPage">현재 가르키는 페이지. 인덱스는 0부터 시작한다.</param>
    public void Setup(int totalPage, int currentPage = 0)
    {
        // A zero or negative total leaves everything unchanged, including any existing indicators.
        if (totalPage <= 0) return;
        mTotalPage = totalPage;
        mCurrentPage = currentPage;

        // The indicators of an earlier Setup go, so only the new ones stand.
        if (mPaginationImages != null)
        {
            foreach (Image old in mPaginationImages)
            {
                Destroy(old.gameObject);
            }
        }
        mPaginationImages = new List<Image>();

        for (int i=0; i<mTotalPage; i++)
        {
            GameObject go = GameObject.Instantiate(PaginationIndigator);
            // The copies become children in creation order, so image i stands for page i.
            go.transform.SetParent(this.gameObject.transform);
            Helper.ResetObjectSize(go);
            Image img = go.GetComponent<Image>();
            mPaginationImages.Add(img);
        }

        // An out-of-range currentPage leaves every indicator with its prefab sprite.
        SetCurrentPage(mCurrentPage);
    }

    /// <summary>
    /// 어떤 페이지를 가르키고 있는지 설정
    /// </summary>
    /// <param name="currentPage">가르키고 있는 페이지</param>
    public void SetCurrentPage(int currentPage)
    {
        // Before Setup the total is 0, so every page is rejected and the null list is never
        // touched.
        if (!IsWithinRange(currentPage)) return;
        mCurrentPage = currentPage;
        // Example: with 3 pages and page 1, the images read unselected, selected, unselected.
        for (int i=0; i<mTotalPage; i++)
        {
            Image img = mPaginationImages[i];
            if (mCurrentPage == i)
            {
                img.sprite = SelectedSprite;
            }else
            {
                img.sprite = UnselectedSprite;
            }
        }
    }

    /// <summary>
    /// Pagination의 설정한 페이지 수 안에 들어오는지
    /// </summary>
    /// <param name="checkPage">체크하는 페이지</param>
    /// <returns>True 면 페이지 범위에 포함. False 면 포함하지 않음</returns>
    public bool IsWithinRange(int checkPage)
    {
        // Valid pages run from 0 to mTotalPage - 1, so with 4 pages, page 4 is rejected.
        if (checkPage >= mTotalPage) return false;
        if (checkPage < 0) return false;
        return true;
    }
    
}
