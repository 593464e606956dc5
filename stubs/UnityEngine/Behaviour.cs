// Stand-in for Unity's Behaviour (UnityEngine): a component that can be enabled or disabled. Setting enabled sends
// OnEnable / OnDisable when its GameObject is active in the hierarchy.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return this.m_Enabled; }
			set
			{
				if (this.m_Enabled == value)
				{
					return;
				}
				this.m_Enabled = value;
				Lifecycle.RefreshBehaviour(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return !this.m_Destroyed && this.m_Enabled && this.m_GameObject != null && this.m_GameObject.activeInHierarchy; }
		}
	}
}
