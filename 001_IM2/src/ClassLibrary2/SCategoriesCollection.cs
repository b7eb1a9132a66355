using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;


namespace BraneRio
{
	public partial class SCategoriesCollection : esSCategoriesCollection, IEnumerable<SCategories>
	{
	}
}
