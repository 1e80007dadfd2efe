namespace Qualatec.CMS.Model
{
	/// <summary>
	/// 内容类型（ContentInfo.Type，[Type] 列）
	/// </summary>
	public enum EnumContentType
	{
		/// <summary>
		/// 虚链接：复制到别的结点的链接
		/// </summary>
		VirtualContentLink = 0,
		/// <summary>
		/// 实链接：普通文档，带扩展表数据
		/// </summary>
		CommonContent = 1,
		/// <summary>
		/// 索引链接：保留原网址，不生成页面
		/// </summary>
		VirtualContent = 2,
		/// <summary>
		/// 外部网址文档，带扩展表数据
		/// </summary>
		OutUrlContent = 3
	}

	/// <summary>
	/// 同 EnumContentType，用于复制、链接与虚拟结点同步
	/// </summary>
	public enum ContentType
	{
		Link = EnumContentType.VirtualContentLink,
		LinkDoc = EnumContentType.VirtualContentLink,
		NewsDoc = EnumContentType.CommonContent
	}

	/// <summary>
	/// 结点的内容发布类型（NodeInfo.ContentPubTypeId）
	/// </summary>
	public enum EnumContentPubType
	{
		LocalStaticPage = 1,
		LocalDynamicPage = 2,
		RedirectPage = 3
	}

	/// <summary>
	/// 内容发布状态（ContentInfo.PubStatus）
	/// </summary>
	public enum EnumPubstatus
	{
		Publish = 1
	}

	/// <summary>
	/// 内容发布状态（ContentInfo.PubStatus）
	/// </summary>
	public enum EnumPubStatus
	{
		Success = 1
	}

	/// <summary>
	/// 内容列表的发布状态筛选（ContentInfo.PubStatus）
	/// </summary>
	public enum PublishState
	{
		UnPublished = 0,
		Published = 1
	}

	/// <summary>
	/// 未删除的内容状态（ContentInfo.PubStatus），列表页按它们计数
	/// </summary>
	public enum EnumIsAbleType
	{
		可用 = 1,
		仅前台可用 = 0
	}
}
