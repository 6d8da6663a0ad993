namespace Workshop
{
    partial class FormK
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label_Distance = new System.Windows.Forms.Label();
            this.textBox_Distance = new System.Windows.Forms.TextBox();
            this.label_Impulses = new System.Windows.Forms.Label();
            this.textBox_Impulses = new System.Windows.Forms.TextBox();
            this.button_Start = new System.Windows.Forms.Button();
            this.button_Stop = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Distance
            // 
            this.label_Distance.AutoSize = true;
            this.label_Distance.Location = new System.Drawing.Point(12, 15);
            this.label_Distance.Name = "label_Distance";
            this.label_Distance.Size = new System.Drawing.Size(140, 13);
            this.label_Distance.TabIndex = 0;
            this.label_Distance.Text = "Пройденное расстояние, м";
            // 
            // textBox_Distance
            // 
            this.textBox_Distance.Location = new System.Drawing.Point(180, 12);
            this.textBox_Distance.Name = "textBox_Distance";
            this.textBox_Distance.Size = new System.Drawing.Size(100, 20);
            this.textBox_Distance.TabIndex = 1;
            // 
            // label_Impulses
            // 
            this.label_Impulses.AutoSize = true;
            this.label_Impulses.Location = new System.Drawing.Point(12, 45);
            this.label_Impulses.Name = "label_Impulses";
            this.label_Impulses.Size = new System.Drawing.Size(120, 13);
            this.label_Impulses.TabIndex = 2;
            this.label_Impulses.Text = "Подсчитано импульсов";
            // 
            // textBox_Impulses
            // 
            this.textBox_Impulses.Location = new System.Drawing.Point(180, 42);
            this.textBox_Impulses.Name = "textBox_Impulses";
            this.textBox_Impulses.ReadOnly = true;
            this.textBox_Impulses.Size = new System.Drawing.Size(100, 20);
            this.textBox_Impulses.TabIndex = 3;
            // 
            // button_Start
            // 
            this.button_Start.Location = new System.Drawing.Point(12, 75);
            this.button_Start.Name = "button_Start";
            this.button_Start.Size = new System.Drawing.Size(85, 30);
            this.button_Start.TabIndex = 4;
            this.button_Start.Text = "Старт";
            this.button_Start.UseVisualStyleBackColor = true;
            this.button_Start.Click += new System.EventHandler(this.button_Start_Click);
            // 
            // button_Stop
            // 
            this.button_Stop.Location = new System.Drawing.Point(103, 75);
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.Size = new System.Drawing.Size(85, 30);
            this.button_Stop.TabIndex = 5;
            this.button_Stop.Text = "Стоп";
            this.button_Stop.UseVisualStyleBackColor = true;
            this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(195, 75);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(85, 30);
            this.button_Close.TabIndex = 6;
            this.button_Close.Text = "Закрыть";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // FormK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 117);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.button_Stop);
            this.Controls.Add(this.button_Start);
            this.Controls.Add(this.textBox_Impulses);
            this.Controls.Add(this.label_Impulses);
            this.Controls.Add(this.textBox_Distance);
            this.Controls.Add(this.label_Distance);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormK";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Определение константы K";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Distance;
        private System.Windows.Forms.TextBox textBox_Distance;
        private System.Windows.Forms.Label label_Impulses;
        private System.Windows.Forms.TextBox textBox_Impulses;
        private System.Windows.Forms.Button button_Start;
        private System.Windows.Forms.Button button_Stop;
        private System.Windows.Forms.Button button_Close;
    }
}
