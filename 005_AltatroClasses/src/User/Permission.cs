/*
 * Turns a permission string into three flags. Init sets each flag when its token, trailing
 * semicolon included, appears anywhere in the string. The properties then let callers read or
 * override the flags.
 */
using System;

namespace Altatro.Classes.User {
	//用户权限类
	public class Permission {
        private bool postLWord   = false;
        private bool postTopic   = false;
        private bool postReply   = false;

		public Permission() {
		}

        public void Init(string permissionString) {
            // Token order does not matter: "PostLWord;PostReply;" sets the first and third flags
            // and leaves CanPostTopic false.
            postLWord  = (permissionString.IndexOf("PostLWord;")   == -1) ? false : true;
            postTopic  = (permissionString.IndexOf("PostTopic;")   == -1) ? false : true; 
            postReply  = (permissionString.IndexOf("PostReply;")   == -1) ? false : true;
        }

        public bool CanPostLWord {
            get { return postLWord; }
            set { postLWord = value; }
        }
        public bool CanPostTopic {
            get { return postTopic; }
            set { postTopic = value; }
        }
        public bool CanPostReply {
            get { return postReply; }
            set { postReply = value; }
        }
	}
}
