/*
 * A paged, templated list web control built from ASP.NET templates. DataBind triggers
 * OnDataBinding, which drops any existing children. It then instantiates the header template into
 * its own container and adds one item container per element of the current page, setting DataItem
 * on each before binding it. Page number and page size live in ViewState, but DataSource is a
 * plain field, so it must be assigned again before a postback rebind. PrevPage and NextPage move
 * the page and rebind.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Altatro.Components
{
	[ParseChildren(true)]
	public class AfrDataList : WebControl, INamingContainer
	{
		private ITemplate headerTemplate = null;
		private ITemplate itemTemplate = null;
		private IList dataSource = null;
		/// <summary>
		/// This key holds the 1-based page number, not an item index.
		/// </summary>
		private const string VK_PageNo = "StartIndex";
		private const string VK_PageSize = "PageSize";
        public int PageNo
        {
            get
            {
				// An unset value reads as page 1, and the setter clamps anything below 1 to 1.
				if(ViewState[VK_PageNo]==null) return 1;
				else return (int)ViewState[VK_PageNo] ;
            }
            set
            {
				ViewState[VK_PageNo]=(value<1)?1:value;
            }
        }
        public int PageSize
        {
            get
            {
				// An unset page size reads as int.MaxValue, so one page holds every item; the
				// setter clamps values below 1 to 1.
				if(ViewState[VK_PageSize]==null) return int.MaxValue;
				else return (int)ViewState[VK_PageSize];
            }
            set
            {
				ViewState[VK_PageSize]=(value<1)?1:value;
            }

        }
        public int PageCount
        {
        	get
        	{
				// A null source reports zero pages, which also stops NextPage from advancing.
				if(DataSource==null) return 0;
        		int count=DataSource.Count;
				int result=0;
        			// This is a ceiling division: 25 items at size 10 gives 2 plus 1 for the
        			// remainder 5, so 3 pages. An empty list gives 0.
        			result=count/PageSize;
        		if((count%PageSize) !=0)	result +=1;
        		return result;
        		
        	}
		}
        [TemplateContainer(typeof(AfrDataListExtTemplate)),   
            PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ITemplate HeaderTemplate 
        {
            get
            {
                return headerTemplate;
            }
            set
            {
                headerTemplate = value;
            }
        }
        [TemplateContainer(typeof(AfrDataListItemTemplate)),   
            DefaultValue((string)null), 
            Browsable(false), 
            PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual ITemplate ItemTemplate 
        {
			get
			{
				return itemTemplate;
			}
			set
			{
				itemTemplate = value;
			}
		}
		[Bindable(true),NotifyParentProperty(true)]
		public IList DataSource 
        {
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;
			}
		}
		/// <summary>
		/// 用于列举控件中的所有项
		/// </summary>
		public Control[] Items
		{
      get
      {
        //在项的ITemplate中添加的显示元素
        ArrayList controlList = new ArrayList();
        // Only children of item containers are collected, so controls from the header template are
        // left out.
        foreach(Control template in this.Controls)
         {
           AfrDataListItemTemplate item = template as AfrDataListItemTemplate;
           if(item != null)
           {
             foreach(Control con in item.Controls)
             controlList.Add(con);
           }
         }
         return controlList.ToArray(typeof(Control)) as Control[];
      }
    }
		protected override void AddParsedSubObject(object obj)
		{	

			/// DataListItem的模板标签只有在 "ItemTemplate"属性设置, 和 DataSource属性赋值后,
			/// 在OnDataBinding中动态添加,所以 不允许在页面aspx中向datalist控件添加其它子标签
			throw new Exception("标签 AfrDataList 中不能含有其它子标签");
		
		}
		/// <summary>
		/// 创建子控件，这个方法会在DataBind()时被调用，可用来完成数据填充工作
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDataBinding(EventArgs e)
		{
			//DataBind()后,控件刷新,子控件每次刷新都要创建, 故需要先去除已有的子控件
			Controls.Clear();
			//动态添加标题模板(如果HeaderTemplate等于 null,表示aspx文件中没有对应标签)
			if(HeaderTemplate != null)
			{
				AfrDataListExtTemplate header = new AfrDataListExtTemplate() ;
				HeaderTemplate.InstantiateIn(header);
				Controls.Add(header);
			}
			//动态添加 项的ItemTemplate 和 DataItem (如果ItemTemplate或DataSource属性为 null,表示 datalist控件中无数据)
			if(ItemTemplate != null && DataSource != null)
			{
				// For page 3 at size 10, start is 20. The loop ends after PageSize items or at the
				// end of the list, so a page past the end adds no items.
				int start = (PageNo-1)*PageSize; 
				for(int count=0;count<PageSize && ((start + count)<DataSource.Count) ;count++)
				{
					AfrDataListItemTemplate item = new AfrDataListItemTemplate();
					item.DataItem = DataSource[start+count];
					ItemTemplate.InstantiateIn(item);
					// Binding runs after instantiation, so the template's expressions can read
					// this container's DataItem.
					item.DataBind();
					Controls.Add(item);
				}
					
				
			}			
						
			base.OnDataBinding(e);	
            //标记控件已经创建了子控件,这个属性默认为false,多数服务器端控件的这个属性会在CreateChildControls中被标记为true
			//如果没有标记为true,那么每次提交页面都会重新调用OnDataBinding方法创建子控件,控件读取子控件的ViewState的方法
            //将会出错
			ChildControlsCreated = true;
		}
		/// <summary>
		/// 这个方法会引发 OnDataBinding调用
		/// </summary>
		public override void DataBind()
		{
			//确保已经调用了控件的"CreateChildControls"方法创建了控件的 子控件
			EnsureChildControls();
			base.DataBind();
		}
		public void PrevPage()
		{
			// The page never drops below 1, and the list is rebound even when the page stays the
			// same.
			if(PageNo-1>=1)  PageNo -= 1;
			DataBind();
		}
		public void NextPage()
		{
			// The page never moves past PageCount, and the list is rebound even when it is already
			// on the last page.
			if(PageNo+1<=PageCount)  PageNo += 1;
			DataBind();
		}
		
	}
	
	


	[ParseChildren(ChildrenAsProperties=true)]
	public class AfrDataListExtTemplate : WebControl, INamingContainer
	{
	}
	/// <summary>
	/// DataItem的模板容器, 每一个DataItem(数据行)都会动态创建一个此类的实例
	/// </summary>
	public class AfrDataListItemTemplate : WebControl, INamingContainer
	{
		/// <summary>
		/// This holds the one DataSource element this container shows.
		/// </summary>
		object dataItem = null ;
		/// <summary>
		/// 当前自定义控件显示的数据项
		/// </summary>
		public virtual object DataItem
		{
			get
			{
				return dataItem;
			}
			set
			{
				dataItem=value;
			}
		}
	}
}
